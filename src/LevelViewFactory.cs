/*
 * Builds a level view scaled so the level's content fits inside the screen safe area, centres it
 * there, then configures the gameplay background from the colour config. Scale starts at scaleCap
 * and shrinks only when content would overflow an axis.
 */
using UnityEngine;
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.Structures;
using PrineRex.Api;

public class LevelViewFactory : Singleton<LevelViewFactory> {
    [SerializeField]
    private LevelView levelViewPrefab;
    [SerializeField]
    private Camera gameplayCamera;
    [SerializeField]
    private float scaleCap;

    public static LevelView CreateLevelView(LevelModel levelModel) {
        var cameraPixelHeight = Instance.gameplayCamera.pixelHeight;
        var cameraPixelWidth = Instance.gameplayCamera.pixelWidth;
        // Only the first element, the content size in world units, is used below.
        var realFieldSize = levelModel.FindRealContentSizeAndShift();

        var cappedScaleValue = Instance.scaleCap;

            // orthographicSize is half the visible height, so doubling it gives full world height;
            // aspect turns that into width.
            var ortho = Instance.gameplayCamera.orthographicSize * 2;
            var camWidth = Instance.gameplayCamera.aspect * ortho;

            float scaleHeightToSafeArea = TApi.SafeArea.height / cameraPixelHeight;
            float scaleWidthToSafeArea = TApi.SafeArea.width / cameraPixelWidth;
            var scaleRealFieldToCameraHeight = realFieldSize.first.y / ortho;
            var scaleRealFieldToCameraWidth = realFieldSize.first.x / camWidth;

            // If either axis overflows at scaleCap, the scale comes from the tighter axis, and the
            // result still cannot exceed scaleCap.
            if (scaleRealFieldToCameraHeight * cappedScaleValue > scaleHeightToSafeArea || scaleRealFieldToCameraWidth * cappedScaleValue > scaleWidthToSafeArea) {
                // Example: content height 8, ortho 10 gives 0.8; safe-area ratio 0.9 and cap 1.2
                // give 0.96 > 0.9, so height scale is 0.9 / 0.8 = 1.125.
                var scaleToFitWidth = scaleWidthToSafeArea / scaleRealFieldToCameraWidth;
                var scaleToFitHeight = scaleHeightToSafeArea / scaleRealFieldToCameraHeight;
                cappedScaleValue = Mathf.Min(scaleToFitWidth, scaleToFitHeight, cappedScaleValue);
            }

        Vector2 levelViewWorldSpacePosition = Instance.gameplayCamera.ScreenToWorldPoint(TApi.SafeArea.center);

        var levelView = Instantiate(Instance.levelViewPrefab);
        levelView.transform.position = levelViewWorldSpacePosition;
        levelView.transform.localScale = new Vector3(cappedScaleValue, cappedScaleValue, cappedScaleValue);

        var skin = ColorConfigProvider.GetBackgroundColorConfig();
        GameplayBackground.Instance.Configure(skin.backgroundSprite, skin.particles);
        return levelView;
    }
}
