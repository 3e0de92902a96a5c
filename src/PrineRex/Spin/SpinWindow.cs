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
        /// <summary>
        /// Fires when the wheel tween finishes, before the buttons appear.
        /// </summary>
        public UnityAction OnSpinComplete;

        private int prizeIndex;
        private bool canDouble;

        protected override void Start()
        {
            // The coroutine starts before base.Start. Its first step hides both buttons at once.
            StartCoroutine(SpinCor());
            base.Start();

            Transform[] b = ((this.transform).GetComponentsInChildren<Transform>());
            for (int i = 0; i < b.Length; i++)
            {
                Debug.Log("转盘窗口=" + b[i].name + "=i=" + i);

                if (b[i].name == "FacebookBtn" || b[i].name == "TwitterBtn")
                {
                    b[i].gameObject.SetActive(false);
                }
                if (b[i].name == "NoAdsButton")
                {
                    b[i].gameObject.SetActive(false);
                }

            }

            // Relies on the transform at index 5 having a Text component. A change to the
            // hierarchy can throw here.
            b[5].GetComponent<Text>().text = "转盘";

    

            Transform[] b1 = ((continueButton.transform).GetComponentsInChildren<Transform>());
            for (int i = 0; i < b1.Length; i++)
            {
                Debug.Log("转盘窗口继续按钮=" + b1[i].name + "=i=" + i);

                if (b1[i].name == "FacebookBtn" || b1[i].name == "TwitterBtn")
                {
                    b1[i].gameObject.SetActive(false);
                }
                if (b1[i].name == "Text")
                {
                    b1[i].GetComponent<Text>().text = "继续";
                }
            }




            Transform[] b2 = ((doubleButton.transform).GetComponentsInChildren<Transform>());
            for (int i = 0; i < b2.Length; i++)
            {
                Debug.Log("转盘窗口双倍按钮=" + b2[i].name + "=i=" + i);

                if (b2[i].name == "FacebookBtn" || b2[i].name == "TwitterBtn")
                {
                    b2[i].gameObject.SetActive(false);
                }
                if (b2[i].name == "Text")
                {
                    b2[i].GetComponent<Text>().text = "双倍奖励";
                }
            }
        }

        private IEnumerator SpinCor()
        {
            doubleButton.SetActive(false);
            continueButton.SetActive(false);
        
            yield return new WaitForSeconds(spinDelay);

            Spin();

            // The extra 0.1 s lets the tween's OnComplete, which claims the prize and refreshes
            // canDouble, run first.
            yield return new WaitForSeconds(spinDuration + 0.1f);

            if (canDouble)
            {
                doubleButton.SetActive(true);
                yield return new WaitForSeconds(doubleWaitTime);
            }

            continueButton.SetActive(true);
        }

        /// <summary>
        /// Extra prizes or extra slots beyond the shorter array are left untouched.
        /// </summary>
        public void SetData(int[] prizes, int prizeIndex)
        {
            this.prizeIndex = prizeIndex;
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
            // This lands the wheel on slot prizeIndex, with a random jitter of ±22 degrees that
            // stays inside the 60-degree slot (±30).
            float angle = prizeIndex * 60 + firstPrizeOffset + Random.Range(-22f, 22f);
            // FastBeyond360 makes the full spinRotations turns happen instead of taking the
            // shortest path.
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
