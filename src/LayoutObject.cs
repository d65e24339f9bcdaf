/*
 * Makes one spawned item draggable and focusable in layout edit mode. Its draw order is the
 * SpriteRenderer's sortingOrder, which LayoutManager reads and rewrites. A click claims focus
 * through LayoutManager, whose onFocusLayoutObject broadcast makes the focused instance highlight
 * and every other instance drop its highlight. Dragging then moves only the focused object, and
 * releasing the mouse posts onFocusMouseUp for LayoutUIManager.
 */
using UnityEngine;
using DG.Tweening;

public class LayoutObject : MonoBehaviour {

    public GameObject focusPrefab;
    private GameObject focusInst;

    private SpriteRenderer spriteRenderer;

    private LayoutManager layoutManager;
    private LayoutUIManager uiManager;
    private Sprite sprite;

    /// <summary>
    /// Stored on the SpriteRenderer rather than in a field, so it is the real draw order; it needs
    /// Awake to have cached spriteRenderer.
    /// </summary>
    public int sortingOrder
    {
        get {return spriteRenderer.sortingOrder;}
        set { spriteRenderer.sortingOrder = value;}
    }

    void Awake()
    {
        layoutManager = FindObjectOfType<LayoutManager>();
        uiManager = FindObjectOfType<LayoutUIManager>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        // Every instance registers, so each one hears a focus change and decides for itself
        // whether it is the target.
        NotificationCenter.DefaultCenter.AddObserver(this, "onFocusLayoutObject");
    }

    /// <summary>
    /// レイアウトのときだけアニメーションするエフェクトなど
    /// 実際に遊んでいるときや共有時はアニメーションしないので注意
    /// </summary>
    /// <param name="animation_type">Animation type.</param>
    public void setLayoutAnimation(int animation_type = 0)
    {
        // Adds a shader effect component with a fixed heat and speed for each type; 0 and unknown
        // types add nothing.
        switch (animation_type)
        {
            case 1: // jelly
                this.gameObject.AddComponent<_2dxFX_Jelly>();
                transform.GetComponent<_2dxFX_Jelly>().Heat = 2f;
                transform.GetComponent<_2dxFX_Jelly>().Speed = 0.15f;
                break;
            case 2: // grassFx
                this.gameObject.AddComponent<_2dxFX_GrassFX>();
                transform.GetComponent<_2dxFX_GrassFX>().Heat = 2.4f;
                transform.GetComponent<_2dxFX_GrassFX>().Speed = 0.7f;
                break;
            case 3:
                this.gameObject.AddComponent<_2dxFX_GrassFX>();
                transform.GetComponent<_2dxFX_GrassFX>().Heat = 4f;
                transform.GetComponent<_2dxFX_GrassFX>().Speed = 0.1f;
                break;
            case 10:
            case 11:
                this.gameObject.AddComponent<_2dxFX_Jelly>();
                transform.GetComponent<_2dxFX_Jelly>().Heat = 1.5f;
                transform.GetComponent<_2dxFX_Jelly>().Speed = 0.1f;
                break;
            case 12: // goma
            case 13: // anago
                this.gameObject.AddComponent<_2dxFX_GrassFX>();
                transform.GetComponent<_2dxFX_GrassFX>().Heat = 4f;
                transform.GetComponent<_2dxFX_GrassFX>().Speed = 0.5f;
                this.gameObject.AddComponent<Anago>();
                break;
            default:
                break;
        }
        // Runs after the first switch because types 12 and 13 need the Anago component that the
        // first switch added.
        switch (animation_type)
        {
            case 12: // goma
                transform.GetComponent<Anago>().AnimalType = Anago.TYPE.GOMA;
                transform.GetComponent<Anago>().param.type = Anago.TYPE.GOMA;
                break;
            case 13: // anago
                transform.GetComponent<Anago>().AnimalType = Anago.TYPE.YELLOW;
                transform.GetComponent<Anago>().param.type = Anago.TYPE.YELLOW;
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// Uses the same value on all three channels, so 1 leaves the sprite untinted and lower values
    /// darken it.
    /// </summary>
    public void setOrderBlurColor(float i)
    {
        spriteRenderer.color = new Color(i, i, i);
    }

    private void _focus()
    {
        if (focusInst == null)
        {
            // The marker is created once and parented with worldPositionStays false, so it sits on
            // the object and is sized to its collider.
            focusInst = (GameObject) Instantiate(focusPrefab);
            focusInst.GetComponent<Focus>().setSize(GetComponent<BoxCollider2D>().size);
            focusInst.transform.SetParent(transform, false);
        }
        spriteRenderer.color = Color.white;
        // The yoyo tween loops forever until _blur kills it.
        spriteRenderer.DOColor(Color.gray, 1f).SetLoops(-1, LoopType.Yoyo);
    }

    /// <summary>
    /// フォーカスを外れた時の処理
    /// </summary>
    private void _blur()
    {
        if (focusInst != null)
        {
            Destroy(focusInst);
        }
        // The tween is killed, so the color stays where it stopped until the next
        // setOrderBlurColor or _focus.
        spriteRenderer.DOKill();
    }

    void OnMouseDown()
    {
        if (GameService.layout_state != GameService.LAYOUT_STATE.EDIT)
        {
            return;
        }
        // While the shop is open, layout objects cannot be picked.
        if (layoutManager.state != LayoutManager.State.NONE)
        {
            return;
        }
        // Focus is taken only when nothing holds it, so focus must be cleared (by OK, delete or
        // save) before another object can be picked.
        if (layoutManager.getFocusLayoutObject() == null)
        {
            _notifyLayoutItem();
            layoutManager.setFocusLayoutObject(gameObject);
        }

        // Recorded on every press so the first drag frame moves the object by the drag distance
        // only.
        _mousePrevPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }

    void OnMouseDrag()
    {
        if(GameService.layout_state != GameService.LAYOUT_STATE.EDIT) {
            return;
        }
        if(layoutManager.getFocusLayoutObject() != gameObject) {
          return;
        }
        var mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Moves by the mouse delta instead of snapping the object's centre to the pointer, then
        // clamps x to [-3, 3] and y to [-5, 5]. An object at (2.5, 0) dragged right by 1 stops at
        // (3, 0).
        Vector2 position = transform.position + (mousePosition - _mousePrevPosition);
        position.x = Mathf.Clamp(position.x, -3f, 3f);
        position.y = Mathf.Clamp(position.y, -5f, 5f);
        transform.position = position;
        _mousePrevPosition = mousePosition;
    }

    void OnMouseUp()
    {
        if (GameService.layout_state != GameService.LAYOUT_STATE.EDIT)
        {
            return;
        }
        NotificationCenter.DefaultCenter.PostNotification(this, "onFocusMouseUp");
    }

    /// <summary>
    /// When the focus is null, every instance blurs.
    /// </summary>
    private void onFocusLayoutObject()
    {
        if (layoutManager.getFocusLayoutObject() == gameObject)
        {
            _focus();
        }
        else
        {
            _blur();
        }
    }
    private Vector3 _mousePrevPosition;

    private Sequence _sequence;

    private void _notifyLayoutItem()
    {
        // Posted before the focus is set, so observers still see the previous focus, which is
        // null.
        NotificationCenter.DefaultCenter.PostNotification(this, "onLayoutItem");
    }
}
