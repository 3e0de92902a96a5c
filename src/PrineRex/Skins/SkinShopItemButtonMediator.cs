/*
 * Keeps one shop button in step with the skins config and the skins model, and turns clicks into
 * ToggleSkinSignal. Refresh runs on register and after every active-skin change, skin unlock and
 * config change in any category. It reads the button's config entry by category and item index, so
 * the hierarchy order must match the config.
 */
using PrineRex.Api;
using PrineRex.Config;
using PrineRex.Strange;

namespace PrineRex.Skins
{
    public class SkinShopItemButtonMediator : TapButtonMediator<SkinShopItemButton>
    {
        [Inject]
        private SkinsConfig skinsConfig;
        [Inject]
        private SkinsModel skinsModel;

        [Inject]
        private ToggleSkinSignal toggleSkin;
        [Inject]
        private ActiveSkinChangedSignal activeSkinChanged;
        [Inject]
        private SkinUnlockedSignal skinUnlocked;

        public override void OnRegister()
        {
            activeSkinChanged.AddListener(OnActiveSkinChanged);
            skinUnlocked.AddListener(OnSkinUnlocked);
            skinsConfig.OnChanged += OnConfigChanged;
            base.OnRegister();
            Refresh();
        }

        public override void OnRemove()
        {
            activeSkinChanged.RemoveListener(OnActiveSkinChanged);
            skinUnlocked.RemoveListener(OnSkinUnlocked);
            skinsConfig.OnChanged -= OnConfigChanged;
            base.OnRemove();
        }

        private void OnActiveSkinChanged(int categoryIndex, string skinID)
        {
            Refresh();
        }

        private void OnSkinUnlocked(int categoryIndex, string skinID)
        {
            Refresh();
        }

        private void OnConfigChanged(AbstractConfig config)
        {
            Refresh();
        }

        private void Refresh()
        {
            // Throws if the button's indices fall outside the config lists.
            var skinItem = skinsConfig.SkinCategories[view.CategoryIndex].SkinItems[view.Index];

            // The ID is set before the next lines read view.ItemID.
            view.SetData(skinItem.id, skinItem.image);
            view.SetUnlocked(skinsModel.IsSkinUnlocked(view.ItemID));
            // A skin counts as active only when it is the stored active skin of this button's own
            // category.
            view.SetActive(skinsModel.GetActiveSkin(view.CategoryIndex) == view.ItemID);
            view.SetPriceString(skinItem.price.ToString());
        }

        protected override void OnClick()
        {
            toggleSkin.Dispatch(view.CategoryIndex, view.ItemID);
        }
    }
}
