/*
 * Plays the reward sequence shown when a level pack is completed. The constructor picks a gold or
 * bronze medal from the collected stars and passes it to SetData with the gift amount and pack
 * colour. Start launches a timed coroutine that reveals the medal, then the gift, then the reward.
 * The mediator listens on OnRewardShow and calls SetCanDouble. SetData and SetCanDouble only store
 * values that the coroutine reads later, so each must run before the point where it is read.
 */
using System.Collections;
using DG.Tweening;
using JetBrains.Annotations;
using PrineRex.Audio;
using PrineRex.Config;
using PrineRex.LevelPacks;
using PrineRex.Strange;
using PrineRex.Utils.Extensions;
using PrineRex.Windows;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace PrineRex.LevelPackEconomy
{
    public class LevelPackRewardWindow : Window
    {
        /// <summary>
        /// Seconds the continue button stays hidden after the double button appears; this delay
        /// applies only when doubling is allowed.
        /// </summary>
        [SerializeField] private float continueDelay = 3;

        [SerializeField] private Graphic background;
        [SerializeField] private LevelPackMedal medal;
        [SerializeField] private Transform gift;
        [SerializeField] private Transform reward;
        [SerializeField] private Text rewardText;
        [SerializeField] private ParticleSystem rewardParticles;
        [SerializeField] private TapButton doubleButton;
        [SerializeField] private TapButton continueButton;

        [Inject] private AudioClipsConfig audioClipsConfig;
        [Inject] private AudioPlayerModel audioPlayerModel;

        /// <summary>
        /// Raised once, when the reward appears; the mediator's handler calls SetCanDouble from
        /// here.
        /// </summary>
        public UnityAction OnRewardShow;

        private LevelPackMedalType medalType;
        private bool canDouble;

        protected override void Start()
        {
            base.Start();
            StartCoroutine(AnimateCor());

            // Child objects named Title and Text get fixed Chinese strings, replacing whatever the
            // prefab holds.
            var trans = transform.GetComponentsInChildren<Transform>();
            for (int i = 0; i < trans.Length; i++)
            {
                Debug.Log("等级奖励窗口=" + trans[i].name + "=i=" + i);
                if (trans[i].name == "Title")
                {
                    trans[i].GetComponent<Text>().text = "奖励";
                }
                if (trans[i].name == "Text")
                {
                    trans[i].GetComponent<Text>().text = "你已经完成了等级包。 很好！";
                }


            }
        }

        public void SetData(LevelPackMedalType medalType, int giftAmount, Color backgroundColor)
        {
            this.background.color = backgroundColor;
            rewardText.text = $"x {giftAmount}";

            this.medalType = medalType;
        }

        public void SetCanDouble(bool canDouble)
        {
            this.canDouble = canDouble;
        }

        /// <summary>
        /// Timeline: everything starts hidden. After 0.4 s the medal type is applied. One second
        /// later the medal shrinks to zero width in 0.05 s while the gift grows to full width in
        /// 0.15 s. One more second later the gift is swapped for the reward and its particles.
        /// </summary>
        private IEnumerator AnimateCor()
        {
            doubleButton.gameObject.SetActive(false);
            continueButton.gameObject.SetActive(false);

            medal.transform.localScale = Vector3.zero;
            gift.localScale = new Vector3(0, 1, 1);
            reward.gameObject.SetActive(false);

            yield return new WaitForSeconds(0.4f);

            medal.SetMedalType(medalType);
            audioPlayerModel.PlaySfx(audioClipsConfig.levelPackComplete1,0.1f);
            yield return new WaitForSeconds(1);
            medal.transform.DOScale(new Vector3(0, 1, 1), 0.05f);
            gift.DOScale(1, 0.15f).SetDelay(0.05f);
            audioPlayerModel.PlaySfx(audioClipsConfig.levelPackComplete2,0);
            yield return new WaitForSeconds(1);

            rewardParticles.gameObject.SetActive(true);
            gift.gameObject.SetActive(false);
            reward.gameObject.SetActive(true);

            OnRewardShow.Dispatch();
            // canDouble is checked only after the dispatch, so the value the handler sets
            // synchronously is already in place.
            yield return 0;

            if (canDouble)
            {
                doubleButton.gameObject.SetActive(true);
                yield return new WaitForSeconds(continueDelay);
            }
            continueButton.gameObject.SetActive(true);
        }
    }

    [UsedImplicitly]
    public class LevelPackRewardWindowConstructor : IWindowConstructor<LevelPackRewardWindow>
    {
        private readonly int packID;

        public LevelPackRewardWindowConstructor(int packID)
        {
            this.packID = packID;
        }

        [Inject] private LevelPackEconomyConfig levelPackEconomyConfig;
        [Inject] private LevelPacks.LevelPacksModel levelPacksModel;
        [Inject] private LevelPacks.LevelPacksConfig levelPacksConfig;

        public void Construct(LevelPackRewardWindow window)
        {
            // Gold needs every star in the pack; one star short, for example 29 of 30, gives
            // bronze.
            bool noFlawless = levelPacksModel.NumCollectedStars(packID) < levelPacksConfig.GetPack(packID).TotalStars;
            window.SetData(noFlawless ? LevelPackMedalType.Bronze : LevelPackMedalType.Gold,
                levelPackEconomyConfig.GetData(packID).reward,
                levelPacksConfig.GetPack(packID).color);
        }
    }
}
