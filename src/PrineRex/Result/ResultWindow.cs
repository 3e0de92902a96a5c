/*
 * Fills the level result screen and reveals its buttons after a delay. Initialize sets up the spin
 * button, the reward, the level name and the star animation, and picks the well-done or do-better
 * banner. A coroutine later shows the continue buttons when every star was earned, and the restart
 * buttons otherwise. The win sound plays once injection finishes. A small currency sound follows
 * only when the reward is positive.
 */
using System.Collections;
using PrineRex.Audio;
using PrineRex.Strange;
using PrineRex.Windows;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Result
{
    public class ResultWindow : Window
    {
        [SerializeField]
        private ResultStars resultStars;
        [SerializeField]
        private Text levelName;
        [SerializeField]
        private LevelSpinButton spinButton;
        [SerializeField]
        private GameObject continueVariant;
        [SerializeField]
        private GameObject restartVariant;
        [SerializeField]
        private GameObject wellDoneGO;
        [SerializeField]
        private GameObject doBetterGO;
        [SerializeField]
        private ResultCurrency resultCurrency;

        [Inject]
        private AudioClipsConfig audioClipsConfig;
        [Inject]
        private AudioPlayerModel audioPlayerModel;

        private int stars;
        private int totalStars;

        [SerializeField]
        private float continueButtonDelay = 3f;

        protected override void Awake()
        {
            // Both button variants start hidden so that neither shows before ShowButtons runs.
            continueVariant.SetActive(false);
            restartVariant.SetActive(false);
        }

        public void Initialize(string levelName, int stars, int totalStars, int reward, bool isSpinAvailable, bool isSpinFree)
        {
            spinButton.SetData(isSpinFree);
            spinButton.gameObject.SetActive(isSpinAvailable);
            resultCurrency.SetCurrency(reward);

            // A visible spin button holds the buttons back for continueButtonDelay, 3 s by
            // default; otherwise they appear after 0.5 s.
            float buttonsDelay = isSpinAvailable ? continueButtonDelay : 0.5f;
            StartCoroutine(ShowButtons(buttonsDelay));

            // These are assigned after the coroutine starts, which still works because ShowButtons
            // reads them only after its wait.
            this.stars = stars;
            this.totalStars = totalStars;

            this.levelName.text = levelName;
            resultStars.SetAnimation(stars, totalStars);

            // Invoke finds the method by its name as a string, so renaming PlayCurrencySound
            // breaks this call.
            if (reward > 0)
                Invoke("PlayCurrencySound", 0.8f);

            // An equal count counts as complete, for example 3 of 3.
            wellDoneGO.SetActive(stars >= totalStars);
            doBetterGO.SetActive(stars < totalStars);
        }

        [PostConstruct]
        public void PlayWinSound()
        {
            audioPlayerModel.PlaySfx(audioClipsConfig.winScreen);
        }

        void PlayCurrencySound()
        {
            audioPlayerModel.PlaySfx(audioClipsConfig.currencyGainSmall);
        }

        protected override IWindowAnimation GetAnimation()
        {
            return new EmptyWindowAnimation();
        }

        IEnumerator ShowButtons(float delay)
        {
            yield return new WaitForSeconds(delay);
            continueVariant.SetActive(stars >= totalStars);
            restartVariant.SetActive(stars < totalStars);
        }
        protected override void Start()
        {
            
            // The list includes this object itself. Every object named wellDone, levelComplete or
            // doBetter must carry a Text component, or GetComponent returns null here.
            var transformList = GetComponentsInChildren<Transform>();
            
            for (int i = 0; i < transformList.Length; i++)
            {
                Debug.Log("结果窗口="+transformList[i].name+"=i="+i);
                if (transformList[i].name == "wellDone")
                {
                    transformList[i].GetComponent<Text>().text = "非常好!";
                }
                if (transformList[i].name == "levelComplete")
                {
                    transformList[i].GetComponent<Text>().text = "已过关";
                }
                if (transformList[i].name == "doBetter")
                {
                    transformList[i].GetComponent<Text>().text = "你可以做得更好";
                }
            }
            
        }
    }
}
