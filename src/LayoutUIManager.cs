/*
 * Drives the layout editing UI. It finds its canvases by name on Awake, routes button clicks to
 * LayoutManager by the clicked GameObject's name, and shows or hides the sort menu. A focus change
 * hides the sort menu. A mouse release on the focused object shows the menu beside it and saves,
 * so each drag is written to the model when the pointer is let go. Sort-menu buttons reorder the
 * focused object, and its OK and delete buttons clear focus and save.
 */
using UnityEngine;
using UnityEngine.UI;

public class LayoutUIManager : MonoBehaviour
{

    public Transform layoutMenuView;

    public Transform sortContainer;

    private Transform canvas;

    private Transform sortCanvas;

    private Transform menuCanvas;

    private Transform layoutMenu;

    private Transform itemCanvas;

    private LayoutManager layoutManager;

    private PointModel pointModel;

    private GrowUIManager growUIManager;

    private DialogManager dialogManager;

    private Sick.PurchaseManager purchaseManager;

    public Text menuHeaderText;

    public Text itemHeaderText;

    // Use this for initialization
    void Awake()
    {
        // Scene objects are looked up by fixed names and child paths, so renaming any of them in
        // the scene breaks Awake.
        canvas = GameObject.Find("Canvas").transform;
        sortCanvas = GameObject.Find("SortCanvas").transform;
        sortContainer = sortCanvas.FindChild("Container");
        menuCanvas = GameObject.Find("MenuCanvas").transform;
        itemCanvas = GameObject.Find("ItemCanvas").transform;
        Debug.Log(canvas);
        layoutMenuView = canvas.FindChild("LayoutMenuView").transform;
        layoutManager = FindObjectOfType<LayoutManager>();
        pointModel = FindObjectOfType<PointModel>();
        growUIManager = GameObject.Find("GrowUIManager").GetComponent<GrowUIManager>();
        dialogManager = FindObjectOfType<DialogManager>();
        purchaseManager = FindObjectOfType<Sick.PurchaseManager>();

        // Both views start hidden; the sort menu is shown only by onFocusMouseUp.
        layoutMenuView.gameObject.SetActive(false);
        sortContainer.gameObject.SetActive(false);

        menuHeaderText = menuCanvas.transform.FindChild("View/HeadContainer/HeaderText").GetComponent<Text>();
        itemHeaderText = itemCanvas.transform.FindChild("View/HeadContainer/HeaderText").GetComponent<Text>();

        // Each notification name matches a private method below that handles it.
        NotificationCenter.DefaultCenter.AddObserver(this, "onChangePoint");
        NotificationCenter.DefaultCenter.AddObserver(this, "onFocusLayoutObject");
        NotificationCenter.DefaultCenter.AddObserver(this, "onFocusMouseUp");
    }

    public void onClickButton(GameObject button)
    {
        // Dispatches on the button's GameObject name, so scene button names must match these
        // cases; unknown names do nothing.
        switch (button.name)
        {
            case "SaveButton":
                AudioControlService.Instance.playSe("one23");
                // Clearing focus first blurs the highlighted object and hides the sort menu before
                // the layout is saved.
                layoutManager.setFocusLayoutObject(null);
                layoutManager.save();
                growUIManager.switchLayoutMode(false);
                ObroLin.ADService.Instance.showInterstitial(50);
                break;
            case "UndoButton":
                AudioControlService.Instance.playSe("one26");
                _undo();
                break;
            case "DebugPointGetButton":
                pointModel.increasePoint(10);
                break;
            case "ShopButton":
                AudioControlService.Instance.playSe("Menu3A");
                layoutManager.setFocusLayoutObject(null);
                // SHOP blocks object picking. Saving here keeps drags and sort changes, which a
                // re-render from a shop purchase would otherwise discard.
                layoutManager.setState(LayoutManager.State.SHOP);
                layoutManager.save();
                break;
            case "BackButton":
                AudioControlService.Instance.playSe("Menu3A");
                layoutManager.setFocusLayoutObject(null);
                Debug.Log(layoutManager.getFocusLayoutObject());
                layoutManager.setState(LayoutManager.State.NONE);
                break;
            case "RestoreButton":
                Debug.Log("おした");
                purchaseManager.restorePurchases();
                break;
            default:
                break;
        }
    }

    public void onClickSortButton(GameObject button)
    {
        switch (button.name)
        {
            case "OkButton":
                AudioControlService.Instance.playSe("Menu3A");
                sortContainer.gameObject.SetActive(false);
                layoutManager.setFocusLayoutObject(null);
                layoutManager.save();
                break;
            case "DeleteButton":
                AudioControlService.Instance.playSe("one26");
                // Delete only deactivates the object; the save that follows sees it inactive and
                // sets its row status to NONE.
                layoutManager.hideObject(layoutManager.focusLayoutObject);
                sortContainer.gameObject.SetActive(false);
                layoutManager.setFocusLayoutObject(null);
                layoutManager.save();
                break;
            case "MostFrontButton":
                AudioControlService.Instance.playSe("button35");
                // Sort steps change draw order in memory only; the next save, such as OK or the
                // next mouse release, writes them.
                layoutManager.sort(layoutManager.focusLayoutObject, "MostFront");
                break;
            case "MostBackButton":
                AudioControlService.Instance.playSe("button35");
                layoutManager.sort(layoutManager.focusLayoutObject, "MostBack");
                break;
            case "FrontButton":
                AudioControlService.Instance.playSe("button34");
                layoutManager.sort(layoutManager.focusLayoutObject, "Front");
                break;
            case "BackButton":
                AudioControlService.Instance.playSe("button34");
                layoutManager.sort(layoutManager.focusLayoutObject, "Back");
                break;
        }
    }

    private void onChangePoint()
    {
        _renderUIView();
    }

    /// <summary>
    /// ビューの更新
    /// </summary>
    private void _renderUIView()
    {

    }

    private void onFocusLayoutObject()
    {
        sortContainer.gameObject.SetActive(false);
    }

    private void onFocusMouseUp()
    {
        GameObject focus = layoutManager.focusLayoutObject;
        if (focus == null)
        {
            return;
        }
        sortContainer.gameObject.SetActive(true);
        RectTransform rectTransform = sortContainer.GetComponent<RectTransform>();
        Vector2 viewPosition = Camera.main.WorldToViewportPoint(focus.transform.position);
        // The menu's x is first forced positive, then negated when the object is in the right half
        // of the viewport, so the menu opens on the side away from it. An object at viewport x 0.7
        // gets the menu at -|x|.
        rectTransform.localPosition = new Vector2(Mathf.Abs(rectTransform.localPosition.x),
            rectTransform.localPosition.y);
        if (viewPosition.x > 0.5f)
        {
            rectTransform.localPosition = new Vector2(Mathf.Abs(rectTransform.localPosition.x) * -1, rectTransform.localPosition.y);
        }
        // Saving on each release stores the position the drag left.
        layoutManager.save();
    }

    private void _undo()
    {
        // Asks for confirmation first. Only the callback value "OK" removes the decorations, and
        // index 1 (CANCEL) is the cancel choice.
        DialogManager.Param param = DialogManager.createParam();
        param.message = StringManager.Instance.get("MESSAGE_REMOVE_ITEMS_DIALOG");
        param.buttonNames = new string[]{DialogManager.OK, DialogManager.CANCEL};
        param.cancel_index = 1;
        param.callback = select_name =>
        {
            if (select_name == "OK")
            {
                layoutManager.removeDecorationItems();
            }
        };
        dialogManager.add(param);
    }
}
