/*
 * Holds one editor cell's editable state and turns pointer clicks on it into changes of type,
 * rotation, parameter or link flag. Each click handler reads the static key flags that
 * LevelEditorController updates every frame, then calls Configure to refresh the transform and
 * sprites. Two rotation counters are kept: localRotation orients the piece itself, while rotation
 * is shown only when rotation mode is on.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using PrineRex.Utils.Extensions;
using PrineRex.Utils.Math;
using PrineRex.Utils.Physics;

public class EditorTile : MonoBehaviour
{
    public TileType type;
    public Point2D position;
    /// <summary>
    /// Orientation of the piece, in steps of DirectionTetra. It is baked into the connections when
    /// a level is saved.
    /// </summary>
    public int localRotation;
    /// <summary>
    /// Separate rotation step that is saved on its own. It is edited and displayed only while
    /// rotationMode is true.
    /// </summary>
    public int rotation;
    private bool rotationMode;
    public int id;
    public int parameter;
    public bool linked;

    [SerializeField] private Transform rootTransform;
    [SerializeField] private Collider2DCallbacksHandler callbacksHandler;
    public SpriteRenderer mainSpriteRenderer;
    public SpriteRenderer additionalSpriteRenderer;
    public SpriteRenderer linkSpriteRenderer;
    public Sprite defaultSprite;

    private void Awake()
    {
        // Paired with the unsubscribe in OnDestroy.
        callbacksHandler.PointerDown += OnTileClicked;
    }

    public void Initialize(Point2D position, int id)
    {
        this.position = position;
        this.id = id;

        // Resets type and rotation and draws the empty look. It leaves localRotation, parameter
        // and linked untouched.
        Clear();
    }

    /// <summary>
    /// Branch order sets the priority. A held digit key with left click wins over Ctrl, and Ctrl
    /// wins over plain clicks. Ctrl plus middle click is reached before plain middle click because
    /// the earlier branches only match left or right buttons.
    /// </summary>
    private void OnTileClicked(PointerEventData data)
    {
        if (LevelEditorController.valuePressed && data.button == PointerEventData.InputButton.Left)
        {
            // The digit held (1 to 5) becomes the Source parameter that picks its extra outputs.
            parameter = LevelEditorController.value;
            type = TileType.Source;
        }
        else if (LevelEditorController.ctrlPressed && data.button == PointerEventData.InputButton.Left)
        {
            Rotate(true);
        }
        else if (LevelEditorController.ctrlPressed && data.button == PointerEventData.InputButton.Right)
        {
            Rotate(false);
        }
        else if (data.button == PointerEventData.InputButton.Left)
        {
            ChangeType(true);
        }
        else if (data.button == PointerEventData.InputButton.Right)
        {
            ChangeType(false);
        }
        else if (LevelEditorController.ctrlPressed && data.button == PointerEventData.InputButton.Middle)
        {
            linked = !linked;
        }
        else if (data.button == PointerEventData.InputButton.Middle)
        {
            type = TileType.Empty;
        }

        Configure();
    }

    private void ChangeType(bool next)
    {
        // Cycles through the TileType enum in either direction using the extension helpers.
        type = next ? type.Next<TileType>() : type.Previous<TileType>();
    }

    /// <summary>
    /// Changes rotation when rotation mode is on and localRotation otherwise, wrapping within 0 to
    /// NumItems - 1. With 4 items, stepping back from 0 gives 3 and stepping forward from 3 gives
    /// 0.
    /// </summary>
    private void Rotate(bool forward)
    {
        if (rotationMode)
        {
            rotation += forward ? 1 : -1;
            if (rotation < 0)
            {
                rotation = typeof(DirectionTetra).NumItems() - 1;
            }
            else if (rotation >= typeof(DirectionTetra).NumItems())
            {
                rotation = 0;
            }
        }
        else
        {
            localRotation += forward ? 1 : -1;
            if (localRotation < 0)
            {
                localRotation = typeof(DirectionTetra).NumItems() - 1;
            }
            else if (localRotation >= typeof(DirectionTetra).NumItems())
            {
                localRotation = 0;
            }
        }
    }

    private void ApplyRotation()
    {
        float step = 360f / typeof(DirectionTetra).NumItems();
        // The negative sign turns the view clockwise around Z. With 4 items, localRotation 1 and
        // rotation 2 in rotation mode give 3 * -90 = -270 degrees.
        float rotationDegrees = (localRotation + (rotationMode ? rotation : 0)) * -step;
        rootTransform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, rotationDegrees));
    }

    public void EnableRotateMode()
    {
        if (rootTransform != null)
        {
            rotationMode = true;
            ApplyRotation();
        }
    }

    public void DisableRotateMode()
    {
        rotationMode = false;
        ApplyRotation();
    }

    /// <summary>
    /// Must be called after any field change for the view to reflect it.
    /// </summary>
    public void Configure()
    {
        ApplyRotation();
        LevelEditorGraphicsProvider.ConfigureTileSprites(this);
    }

    public void Clear()
    {
        type = TileType.Empty;
        rotation = 0;
        Configure();
    }

    private void OnDestroy()
    {
        if (callbacksHandler != null)
        {
            callbacksHandler.PointerDown -= OnTileClicked;
        }
    }
}
