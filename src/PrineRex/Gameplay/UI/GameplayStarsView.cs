/*
 * Collects the child stars in Awake. SetStars shows only the first maxStars of them and fills the
 * first stars; for example, (2, 3) with five children shows three stars and fills two.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Gameplay.UI
{
    public class GameplayStarsView : View
    {
        private GameplayStar[] stars;

        protected override void Awake()
        {
            stars = GetComponentsInChildren<GameplayStar>();
            
            base.Awake();
        }

        public void SetStars(int stars, int maxStars)
        {
            for (int i = 0; i < this.stars.Length; i++)
            {
                this.stars[i].gameObject.SetActive(i < maxStars);
                this.stars[i].SetActive(i < stars);
            }
        }
    }
}
