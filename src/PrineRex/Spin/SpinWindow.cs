/*
 * Runs the spin window. After a delay the wheel tweens to the chosen prize slot, then the double
 * button may appear before the continue button. The constructor supplies the prizes and slot
 * through SetData, and whether doubling is offered through SetCanDouble. The mediator listens to
 * OnSpinComplete, which fires when the tween ends. Start also hides buttons matched by name and
 * sets label texts.
 */
using System.Collections;
using DG.Tweening;
using PrineRex.Utils.Extensions;
using PrineRex.Windows;

using System.Collections.Generic;
using PrineRex.Ads;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

namespace PrineRex.Spin
{
    public class SpinWindow : Window
    {
        [SerializeField]
        private GameObject doubleButton;
        [SerializeField]
        private GameObject continueButton;

        [SerializeField]
        private SpinPrize[] spinPrizes;
        [SerializeField]
        private Transform spinWheel;

        [Space]
        [SerializeField]
        private float spinDuration = 3;
        [SerializeField]
        private int spinRotations = 3;
        [SerializeField]
        private float firstPrizeOffset = 30;
        [SerializeField]
        private float spinDelay = 2;
        [SerializeField]
        private float doubleWaitTime = 3;
        public UnityAction OnSpinComplete;

        private int prizeIndex;
        private bool canDouble;

        protected override void Start()
        {
            // The coroutine starts before the label setup below, but its first wait means Spin
            // reads prizeIndex only after spinDelay.
            StartCoroutine(SpinCor());
            base.Start();

            Transform[] windowTransforms = this.transform.GetComponentsInChildren<Transform>();
            for (int i = 0; i < windowTransforms.Length; i++)
            {
                Debug.Log("转盘窗口=" + windowTransforms[i].name + "=i=" + i);

                if (windowTransforms[i].name == "FacebookBtn" || windowTransforms[i].name == "TwitterBtn")
                {
                    windowTransforms[i].gameObject.SetActive(false);
                }
                if (windowTransforms[i].name == "NoAdsButton")
                {
                    windowTransforms[i].gameObject.SetActive(false);
                }

            }

            // Index 5 is the sixth transform in depth-first order, counting the window itself as
            // 0.
            windowTransforms[5].GetComponent<Text>().text = "转盘";

    

            Transform[] continueTransforms = continueButton.transform.GetComponentsInChildren<Transform>();
            for (int i = 0; i < continueTransforms.Length; i++)
            {
                Debug.Log("转盘窗口继续按钮=" + continueTransforms[i].name + "=i=" + i);

                if (continueTransforms[i].name == "FacebookBtn" || continueTransforms[i].name == "TwitterBtn")
                {
                    continueTransforms[i].gameObject.SetActive(false);
                }
                if (continueTransforms[i].name == "Text")
                {
                    continueTransforms[i].GetComponent<Text>().text = "继续";
                }
            }




            Transform[] doubleTransforms = doubleButton.transform.GetComponentsInChildren<Transform>();
            for (int i = 0; i < doubleTransforms.Length; i++)
            {
                Debug.Log("转盘窗口双倍按钮=" + doubleTransforms[i].name + "=i=" + i);

                if (doubleTransforms[i].name == "FacebookBtn" || doubleTransforms[i].name == "TwitterBtn")
                {
                    doubleTransforms[i].gameObject.SetActive(false);
                }
                if (doubleTransforms[i].name == "Text")
                {
                    doubleTransforms[i].GetComponent<Text>().text = "双倍奖励";
                }
            }
        }

        private IEnumerator SpinCor()
        {
            doubleButton.SetActive(false);
            continueButton.SetActive(false);
        
            yield return new WaitForSeconds(spinDelay);

            Spin();

            // The extra 0.1 s lets the tween finish and OnSpinComplete run, so canDouble holds the
            // value the mediator sets at that point.
            yield return new WaitForSeconds(spinDuration + 0.1f);

            if (canDouble)
            {
                doubleButton.SetActive(true);
                // The continue button appears doubleWaitTime later, leaving the double button
                // alone on screen for that long.
                yield return new WaitForSeconds(doubleWaitTime);
            }

            continueButton.SetActive(true);
        }

        public void SetData(int[] prizes, int prizeIndex)
        {
            this.prizeIndex = prizeIndex;
            // Only slots present in both arrays are filled; extra entries on either side are
            // ignored.
            for (int i = 0; i < prizes.Length && i < spinPrizes.Length; ++i)
            {
                spinPrizes[i].SetPrize(prizes[i]);
            }

        }

        public void SetCanDouble(bool canDouble)
        {
            this.canDouble = canDouble;



        }

        private void Spin()
        {
            // Each slot spans 60°, and a jitter of up to 22° keeps the stop inside it. Example:
            // index 2 with an offset of 30 stops between 128° and 172°; with 3 rotations the
            // target is near 1230°.
            float angle = prizeIndex * 60 + firstPrizeOffset + Random.Range(-22f, 22f);
            // FastBeyond360 turns through the full extra rotations instead of taking the shortest
            // way, and OutCubic slows the wheel into its stop.
            spinWheel.DOLocalRotate(new Vector3(0, 0, spinRotations * 360 + angle), spinDuration, RotateMode.FastBeyond360)
                .SetEase(Ease.OutCubic)
                .OnComplete(DispatchComplete);
        }

        private void DispatchComplete()
        {
            OnSpinComplete.Dispatch();
        }
    }
}
