/*
 * Picks a random gift when it starts: half the time a soul for one owned hero, otherwise diamonds.
 * GameManager.BonusGift records the kind (0 for soul, 1 for diamond), and the static typeSoul
 * records which hero. The watch button clears AdsVideoController.isDouble, shows a reward video
 * and closes the popup.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class SystemGiftController : MonoBehaviour {
    public GameObject bonusSoul;

    public GameObject bonusDiamond;

    private List<int> ownedHeroes = new List<int>();

    /// <summary>
    /// Static, so the chosen hero id stays readable after this popup is destroyed.
    /// </summary>
    public static int typeSoul;

    private void Start() {
        randomGift();
    }

    private void randomGift() {
        // The integer Range excludes its upper bound, so it yields 0..9, and values below 5 give
        // the soul branch half the time.
        if (UnityEngine.Random.Range(0, 10) < 5) {
            this.bonusSoul.SetActive(true);
            GameManager.BonusGift = 0;
            this.ownedHeroes.Clear();
            // Collects the ids of every hero whose level is above 0. For example, levels {3, 0, 1}
            // give ids [0, 2].
            for (int i = 0; i < GameManager.levelHero.Length; i++) {
                if (GameManager.levelHero[i] > 0) {
                    this.ownedHeroes.Add(i);
                }
            }

            // Draws a uniform index into the owned list. The chosen hero id both sets typeSoul and
            // picks the portrait sprite.
            int pick = UnityEngine.Random.Range(0, this.ownedHeroes.Count);
            SystemGiftController.typeSoul = this.ownedHeroes[pick];
            this.bonusSoul.GetComponent<tk2dSprite>().SetSprite(GameManager.nameIconHr[
                                                this.ownedHeroes[pick]]);
            return;
        }

        GameManager.BonusGift = 1;
        this.bonusDiamond.SetActive(true);
    }

    public void OnclickClose() {
        UnityEngine.Object.Destroy(base.gameObject);
    }

    public void OnclickWatch() {
        AudioController.Instance.SoundButtonAll();
        AdsVideoController.isDouble = false;
        AdsVideoController.ShowVideoReward();
        UnityEngine.Object.Destroy(base.gameObject);
    }
}
