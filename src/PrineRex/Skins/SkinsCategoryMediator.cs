/*
 * Fills a category view when it registers. It asks the factory for one button per config item of
 * the view's category and sets the localized title of that category.
 */
using PrineRex.Localization;
using PrineRex.Strange;

namespace PrineRex.Skins
{
    public class SkinsCategoryMediator : TapMediator<SkinsCategoryView>
    {
        [Inject]
        private SkinShopItemButtonFactory skinShopItemButtonFactory;
        [Inject]
        private SkinsConfig skinsConfig;
        [Inject]
        private LocalizationModel localizationModel;

        public override void OnRegister()
        {
            // The view's sibling index is used as the category index into the config.
            view.SetSkinButtons(skinShopItemButtonFactory.GetButtons(view.Index));
            view.SetTitle(localizationModel.GetString(skinsConfig.SkinCategories[view.Index].title));
        }
    }
}
