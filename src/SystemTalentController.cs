/*
 * Runs the talent tree. The name tables hold sixteen talents in four rows of four, with levels in
 * GameManager.levelTalent and a cap of 5. A talent is open when it is first in its row or the one
 * before it in the row has a level; SetIcon draws every node by that rule. SetAfterClick and
 * SetTextPriceStar draw the selected talent's icon, name, cost and effect. Upgrading spends
 * totalStars and redraws. Resetting clears all levels and rebuilds stars from key_star.
 */
using UnityEngine;
using DG.Tweening;
public class SystemTalentController : MonoBehaviour {
    public GameObject board;
    public BoxCollider btnclose;
    public GameObject selected;
	public GameObject[] boxPrice, posIconSkillTree;
	public tk2dTextMesh textMeshStars,textMeshNameSkill,textmeshDes,textMeshUpgrade;
	public tk2dTextMesh[] textMeshlevelTalent;
	public tk2dSprite spriteIcon;
	/// <summary>
	/// The selected talent: its row is indexTree / 4 and its place in the row is indexTree % 4.
	/// </summary>
	private int indexTree;
	/// <summary>
	/// The cost SetTextPriceStar works out for the selected talent, read later by SetWhenUpgrade,
	/// so the price must be set before any upgrade.
	/// </summary>
	private int numberStar;
    public GameObject Noti;
    private string[] nameSkillTree = new string[]{
		"Power Shot","Fatal Shot","Armor Shot","Super Shot",
		"Strong HP","Strong Defense","Immune Injur","Nature protection",
		"Heroes Strength","Heroes Accurate","Heroes Armor","Heroes Fast",
		"Robert","Quick cooling","Energy Recovery","Fortune"
        };
	/// <summary>
	/// Each description has one {0} slot, filled from InfoTalent at the talent's current level.
	/// </summary>
	private string[] desSkillTree = new string[]{
		"Increase attack of castle: {0}%","Increase crit chance of castle: {0}%","Increase armor penetration of castle: {0}%","Increase attack speed of castle: {0}%",
		"Increase HP of castle: {0}","Increase defense of castle: {0}%","Increase immune injur of castle: {0}%","Increase HP of castle: {0}%",
		"Increase attack of heroes: {0}%","Increase crit chance of heroes: {0}%","Increase armor penetration of heroes: {0}%","Increase attack speed of heroes: {0}%",
		"Increase bonus coins: {0}%","Reduce skill cooldown: {0}%","Increase Energy: {0}%","Increase Diamond: {0}%"
    };

    private string[] nameicon = new string[]{
		"ic1-1","ic1-2","ic1-3","ic1-4",
		"ic2-1","ic2-2","ic2-3","ic2-4",
		"ic3-1","ic3-2","ic3-3","ic3-4",
		"ic4-1","ic4-2","ic4-3","ic4-4" 
        };
	/// <summary>
	/// Gray icons are looked up with the same index as nameicon.
	/// </summary>
	private string[] nameiconGray = new string[]{
		"gray1","gray2","gray3","gray4",
		"gray5","gray6","gray7","gray8",
		"gray9","gray10","gray11","gray12",
		"gray13","gray14","gray15","gray16",
		"gray17","gray18","gray19","gray20",
		"gray21","gray22","gray23","gray24","gray25" 
        };

   
    void Start () {
		// Selects the first talent whenever the board opens.
		indexTree = 0;
		board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		board.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
		SetIcon ();
		SetAfterClick ();
		SetTextStars ();
    }
    void SetTextStars()
    {
        textMeshStars.text = GameManager.totalStars.ToString();
        textMeshStars.Commit();
    }

    public void OnclickClose()
    {
        btnclose.enabled = false;
        board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.5f).SetEase(Ease.InBack).OnComplete(Delete);
    }
    void Delete()
    {
        Destroy(gameObject);
    }
    void OnclickTalent(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundButtonAll();
        indexTree = uiitem.gameObject.GetComponent<IndexController>().index;
        SetAfterClick();  
    }
	void SetAfterClick(){
		spriteIcon.SetSprite (nameicon [indexTree]);
		selected.transform.parent = posIconSkillTree [indexTree].transform;
		selected.transform.localPosition = Vector3.zero;
		selected.transform.localScale = Vector3.one;
		textMeshNameSkill.text = nameSkillTree [indexTree];
		textMeshNameSkill.Commit ();
		SetTextPriceStar ();

    }
	void SetTextPriceStar(){
		// Cost is 2 plus the current level, so level 0 costs 2 stars and level 4 costs 6. A
		// level-0 talent shows InfoTalent's value at index 0.
		numberStar = 2 + GameManager.levelTalent [indexTree];
		if (GameManager.levelTalent [indexTree] == 5) {
			textMeshUpgrade.text = "MAX LEVEL"; 
		} else {
			textMeshUpgrade.text = "UPGRADE " + numberStar.ToString (); 
		}
		textMeshUpgrade.Commit ();
		textmeshDes.text = string.Format (desSkillTree [indexTree], GameManager.InfoTalent [indexTree][GameManager.levelTalent [indexTree]]);
		textmeshDes.Commit ();
   	}
	/// <summary>
	/// Talents with a level get the colored icon, a visible level box and an enabled collider.
	/// Level-0 talents get no box: the first in each row stays tappable, and any other is colored
	/// and tappable only when the previous talent in its row has a level, otherwise gray and
	/// untappable. Example: row levels {2, 0, 0, 0} at talents 4 to 7 leave 4 and 5 open and 6 and
	/// 7 gray.
	/// </summary>
	void SetIcon(){
		for (int i = 0; i < GameManager.levelTalent.Length; i++) {
			int j = i % 4;
			if (GameManager.levelTalent [i] > 0) {
				posIconSkillTree [i].GetComponent<tk2dSprite> ().SetSprite (nameicon [i]);
				boxPrice [i].SetActive (true);
				posIconSkillTree [i].GetComponent<BoxCollider> ().enabled = true;
			} else {
				boxPrice [i].SetActive (false);
				if (j == 0) {
					posIconSkillTree [i].GetComponent<tk2dSprite> ().SetSprite (nameicon [i]);
					posIconSkillTree [i].GetComponent<BoxCollider> ().enabled = true;
				} else {
					if (GameManager.levelTalent [i-1] > 0) {
						posIconSkillTree [i].GetComponent<tk2dSprite> ().SetSprite (nameicon [i]);
						posIconSkillTree [i].GetComponent<BoxCollider> ().enabled = true;
					} else {
						posIconSkillTree [i].GetComponent<tk2dSprite> ().SetSprite (nameiconGray [i]);
						posIconSkillTree [i].GetComponent<BoxCollider> ().enabled = false;
					}

				}
				
			}
		}
		for (int j = 0; j < textMeshlevelTalent.Length; j++) {
			textMeshlevelTalent [j].text = GameManager.levelTalent [j].ToString ();
			textMeshlevelTalent [j].Commit ();
		}
	}
	void OnclickUpgrade(){
        AudioController.Instance.SoundButtonAll();
        // Same unlock rule as SetIcon. Taps on a capped or locked talent give no message.
        if (GameManager.levelTalent [indexTree] < 5) {
			if (indexTree % 4 == 0) {
				SetWhenUpgrade ();
			} else {
				if(GameManager.levelTalent [indexTree-1] > 0){
					SetWhenUpgrade ();
				}
			}
		}
	}
	void SetWhenUpgrade(){
		// A shortfall of stars shows notice 3. After the level rises, SetIcon and SetTextPriceStar
		// redraw the board so the next price and any newly unlocked neighbour appear.
		if (GameManager.totalStars >= numberStar) {
            AudioController.Instance.SoundSuccess();
            GameManager.totalStars -= numberStar;
			// The effect spawns slightly up and right of the talent node.
			Instantiate (Resources.Load ("Effect/EffUpTalent"), posIconSkillTree [indexTree].transform.position + new Vector3(0.11f,0.1f,0), Quaternion.identity);
			GameManager.levelTalent [indexTree]++; 
			SetIcon ();
			SetTextPriceStar ();
			SetTextStars ();
		}
		else
		{
			ShowNotifice(3);
		}
	}
	void OnclickReset()
	{
        AudioController.Instance.SoundButtonAll();
        // totalStars is rebuilt from zero as the sum of key_star over the first key_stage stages,
        // so spent stars come back and stars from any other source are lost. Example: key_stage 3
        // with key_star {3, 2, 1, ...} gives 6 stars.
        GameManager.totalStars =0;
		for (int i = 0; i < GameManager.levelTalent.Length; i++) {
			GameManager.levelTalent [i] = 0;
		}
		for (int i = 0; i < GameManager.key_stage; i++) {
			GameManager.totalStars += GameManager.key_star [i];
		}
		indexTree = 0;
		SetAfterClick ();
		SetIcon ();
		SetTextStars ();
	}
    void ShowNotifice(int _type)
    {
        // The notice appears at this board's x, at y 0 and z -4, in front of the board, and learns
        // its message type from _type.
        GameObject go = Instantiate(Noti, new Vector3(transform.position.x, 0, -4), Quaternion.identity);
        go.GetComponent<NotificeController>().type = _type;
    }
}
