/*
 * Sets up one stage button on the map. Reached stages show a 1-based label and a sprite chosen by
 * their star count, while stages beyond key_stage are hidden. The current stage gets a battle icon
 * and moves the map camera to it. Clicking sets GameManager.stage and opens the systemBattle
 * panel.
 */
using UnityEngine;

public class StageController : MonoBehaviour
{
    public int idStg;
    public tk2dSprite spriteStg;
    public tk2dTextMesh textMeshStage;
    public Transform pointMid;

    public CameraSelectMapController CMRSelectMap;

    /// <summary>
    /// Indexed by the stage's key_star value, so star counts must be 0 to 3.
    /// </summary>
    private string[] nameSprite = new string[]{
        "levelIce0", "levelIce1", "levelIce2", "levelIce3"
    };    

    private void Start()
    {
        SetStage();
    }

    private void SetStage()
    {
        if(idStg == 119 && GameManager.key_stage >= 120){
            CMRSelectMap.SetPos(new Vector3(64.3f,0f,0f));
        }
        if (GameManager.key_stage == idStg)
        {
            
            Instantiate(Resources.Load("SelectMap/IconBattle"), this.transform.position + new Vector3(-0.15f, 0.45f), Quaternion.identity);
            
            // The camera target depends on the stage: below 15 a fixed left spot, below 110 this
            // button's position, otherwise a fixed right spot. Stage 119 also moves the camera
            // there once key_stage reaches 120.
            if(idStg < 15){
                //set vi tri cho selectmap o 15 cot dau
                CMRSelectMap.SetPos(new Vector3(-0.2f,0f,0f));
            }
            else if(idStg < 110){
                CMRSelectMap.SetPos(transform.position - new Vector3(0f, -0.0f, 0));
            }
            else{
                CMRSelectMap.SetPos(new Vector3(64.3f,0f,0f));
            }


        }
        textMeshStage.text = (idStg + 1).ToString();
        textMeshStage.Commit();
        if (idStg > GameManager.key_stage)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            spriteStg.SetSprite(nameSprite[GameManager.key_star[idStg]]);
        }
    }
    private void OnclickMyseft()
    {
        AudioController.Instance.SoundButtonAll();
        GameManager.stage = idStg;
        GameObject go = Instantiate(Resources.Load("SelectMap/systemBattle")) as GameObject;
        go.transform.parent = pointMid;
        go.transform.localPosition = Vector3.zero;
    }
}
