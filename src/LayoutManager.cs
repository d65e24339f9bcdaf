/*
 * Keeps the on-screen layout of user items in step with the item rows held by UserItemModel.
 * _render is the hub: it destroys every spawned object, rebuilds objectList from the active rows
 * (playing BGM rows instead of spawning them) and reapplies depth tinting. Shop toggles, undo and
 * first-run seeding all change rows and then call it. Editing works on the live objects instead:
 * sort shifts LayoutObject.sortingOrder values, and save writes decoration positions and
 * renumbered orders back to the model. setFocusLayoutObject broadcasts onFocusLayoutObject, which
 * LayoutObject and LayoutUIManager observe.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class LayoutManager : MonoBehaviour
{
    /// <summary>
    /// SHOP is set while the shop is open; LayoutObject.OnMouseDown ignores clicks unless the state
    /// is NONE.
    /// </summary>
    public enum State
    {
        NONE,
        SHOP,
    }

    /// <summary>
    /// Pairs a spawned object with the user item row it was built from; the row supplies the id and
    /// type that save and the depth helpers read.
    /// </summary>
    public class ObjectData
    {
        public GameObject gameObject;
        public DataRow row;

        public ObjectData(GameObject o, DataRow d)
        {
            this.gameObject = o;
            this.row = d;
        }
    }

    private UserItemModel userItemModel;

    /// <summary>
    /// Replaced by each _render, which destroys the objects of the previous list, so references to
    /// them do not survive a re-render.
    /// </summary>
    private List<ObjectData> objectList = new List<ObjectData>();

    /// <summary>
    /// The object being edited, or null. Set it through setFocusLayoutObject so that observers are
    /// notified of the change.
    /// </summary>
    public GameObject focusLayoutObject = null;

    public State state = State.NONE;

    void Awake ()
    {
        userItemModel = FindObjectOfType<UserItemModel> ();
    }

    void Start () {
	if (Define.DEBUG_MODE) {
	}
        // Seeding runs before the first _render so a user with no items sees the seeded ones on
        // the first frame.
        _createFirstItemsToDB ();
        _render ();
    }

    public void save()
    {
        // Only decorations carry layout data; they are walked in current draw order so the
        // renumbering below keeps their relative order.
        var objects = objectList.Where(o => (MasterService.TYPE)o.row["type"] == MasterService.TYPE.DECORATION)
            .OrderBy(o => o.gameObject.GetComponent<LayoutObject>().sortingOrder).ToList();
        int sortingOrder = 0;
        foreach (var o in objects)
        {
            if (o.gameObject.activeSelf)
            {
                var position = o.gameObject.transform.position;
                // Orders are renumbered 1..n across active objects only, closing gaps left by
                // sort: active orders 0, 2 and 5 become 1, 2 and 3. Hidden objects are not
                // counted.
                sortingOrder++;
                o.gameObject.GetComponent<LayoutObject>().sortingOrder = sortingOrder;
                userItemModel.setItemDataPosition((int)o.row["id"], position.x, position.y);
                userItemModel.setItemDataSortingOrder((int)o.row["id"], sortingOrder);
            }
            // An object deactivated by hideObject (the sort menu's delete button) is taken out of
            // the layout by setting its row status to NONE, so the next _render drops it.
            if (!o.gameObject.activeSelf)
            {
                userItemModel.setItemDataStatus((int)o.row["id"], UserItemModel.STATUS.NONE);
            }
        }
        // Retints after renumbering because the tint depends on each order relative to the
        // decoration count.
        _setOrderBlurList();
    }

    /// <summary>
    /// Returns the highest sortingOrder among decoration objects, or 0 when there are none.
    /// </summary>
    public int getSortingOrderMax()
    {
        var objects = objectList.Where(o => (MasterService.TYPE)o.row["type"] == MasterService.TYPE.DECORATION)
            .OrderBy(o => o.gameObject.GetComponent<LayoutObject>().sortingOrder).ToList();
        ObjectData last = objects.LastOrDefault();
        if (last != null) return last.gameObject.GetComponent<LayoutObject>().sortingOrder;
        return 0;
    }

    public int getSortingOrderMin()
    {
        return 0;
    }

    public GameObject getFocusLayoutObject()
    {
        return focusLayoutObject;
    }

    public void setFocusLayoutObject(GameObject o)
    {
        this.focusLayoutObject = o;
        NotificationCenter.DefaultCenter.PostNotification(this, "onFocusLayoutObject");
    }

    public void hideObject(GameObject o)
    {
        o.SetActive(false);
    }

    public void setState(State s)
    {
        this.state = s;
    }

    /// <summary>
    /// Moves target in draw order according to type. MostFront and MostBack jump past the ends;
    /// Front and Back step by one and move the nearest neighbour the other way. Every object with a
    /// LayoutObject is considered, and First and Last throw when there is none, so target is
    /// expected to be one of them. Changes stay in memory until save writes them.
    /// </summary>
    public void sort(GameObject target, string type)
    {
        var objects = objectList.Where(o => o.gameObject.GetComponent<LayoutObject>() != null)
            .OrderBy(o => o.gameObject.GetComponent<LayoutObject>().sortingOrder).ToList();
        var targetLayoutObject = target.GetComponent<LayoutObject>();
        var lastLayoutObject = objects.Last().gameObject.GetComponent<LayoutObject>();
        var firstLayoutObject = objects.First().gameObject.GetComponent<LayoutObject>();
        LayoutObject front = null;
        LayoutObject back = null;
        // After this loop back is the last object below the target in sorted order and front is
        // the first object above it, so both are its nearest neighbours.
        foreach (var o in objects)
        {
            if (o.gameObject == target) continue;
            var layoutObject = o.gameObject.GetComponent<LayoutObject>();
            if (layoutObject.sortingOrder < targetLayoutObject.sortingOrder) back = layoutObject;
            if (layoutObject.sortingOrder > targetLayoutObject.sortingOrder && front == null) front = layoutObject;
        }
        int sortingOrder = targetLayoutObject.sortingOrder;
        switch (type)
        {
            // One past the current highest order: with orders 1, 2 and 5, a target at 2 becomes 6.
            case "MostFront":
                sortingOrder = lastLayoutObject.sortingOrder + 1;
                targetLayoutObject.sortingOrder = sortingOrder;
                break;
            case "MostBack":
                // Goes one below the lowest order but not below 0; when the lowest is already 0
                // the target ties it at 0.
                sortingOrder = firstLayoutObject.sortingOrder - 1;
                sortingOrder = Mathf.Max(sortingOrder, 0);
                targetLayoutObject.sortingOrder = sortingOrder;
                break;
            case "Front":
                // When the neighbour sits exactly one above, the two swap: target 3 and front 4
                // become 4 and 3. With a wider gap they only close in: target 3 and front 6 become
                // 4 and 5.
                sortingOrder += 1;
                targetLayoutObject.sortingOrder = sortingOrder;
                if (front != null)
                {
                    front.sortingOrder -= 1;
                }
                break;
            case "Back":
                // Mirror of Front, clamped at 0: target 3 and back 2 become 2 and 3.
                sortingOrder -= 1;
                sortingOrder = Mathf.Max(sortingOrder, 0);
                targetLayoutObject.sortingOrder = sortingOrder;
                if (back != null)
                {
                    back.sortingOrder += 1;
                }
                break;
        }
    }

    /// <summary>
    /// Takes every active decoration out of the layout. Focus is cleared before _render, which
    /// destroys the focused object.
    /// </summary>
    public void removeDecorationItems()
    {
        var userItems = userItemModel.getItemListActive();
        var list = userItems.Where(r => (MasterService.TYPE)r["type"] == MasterService.TYPE.DECORATION).ToList();
        foreach (var row in list)
        {
            int id = (int)row["id"];
            userItemModel.setItemDataStatus(id, UserItemModel.STATUS.NONE);
        }
        this.setFocusLayoutObject(null);
        _render();
    }

    /// <summary>
    /// Toggles a shop item. If the user holds an unplaced copy of master_id, it is activated;
    /// otherwise _removeFromShop puts the active copy away.
    /// </summary>
    public void layoutFromShop(int master_id)
    {
        var userItems = userItemModel.getItemListFromMaster(master_id, UserItemModel.STATUS.NONE);
        if (userItems.Count == 0)
        {
            _removeFromShop(master_id);
            return;
        }
        var row = userItems.First();
        int id = (int)row["id"];
        MasterService.TYPE type = (MasterService.TYPE)row["type"];
        switch (type)
        {
            case MasterService.TYPE.DECORATION:
                userItemModel.setItemDataStatus(id, UserItemModel.STATUS.ACTIVE);
                userItemModel.setItemDataPosition(id, 0f, 2f);
                // New decorations start at (0, 2) with the order that the model's
                // getMaxSotingOrder returns.
                int sotingOrder = userItemModel.getMaxSotingOrder();
                userItemModel.setItemDataSortingOrder(id, sotingOrder);
                break;
            // Bubbles are activated without switching off other active bubbles.
            case MasterService.TYPE.BUBBLE:
                userItemModel.setItemDataStatus(id, UserItemModel.STATUS.ACTIVE);
                break;
            default:
                // Any other type allows one active item: every active row of the same type is set
                // to NONE before the chosen one is activated.
                var list = userItemModel.getItemListActive().Where(r => (MasterService.TYPE)r["type"] == type).ToList();
                foreach (var r in list)
                {
                    int i = (int)r["id"];
                    userItemModel.setItemDataStatus(i, UserItemModel.STATUS.NONE);
                }
                userItemModel.setItemDataStatus(id, UserItemModel.STATUS.ACTIVE);
                break;

        }
        _render();
    }

    /// <summary>
    /// Puts away the first active copy of master_id. Throws UnityException when the user has no
    /// active copy, so the item must be owned and placed.
    /// </summary>
    private void _removeFromShop(int master_id)
    {
        // ユーザーの持っているものであればUserItemの対応するものをactiveを０にする
        var userItems = userItemModel.getItemListFromMaster(master_id, UserItemModel.STATUS.ACTIVE);
        if (userItems.Count == 0)
        {
            throw new UnityException("Item Not Found");
        }
        var row = userItems.First();
        int id = (int)row["id"];
        userItemModel.setItemDataStatus(id, UserItemModel.STATUS.NONE);
        MasterService.TYPE type = (MasterService.TYPE)row["type"];
        switch (type)
        {
            // BGM rows spawn no object, so the music has to be stopped here; _render only starts
            // tracks for active rows and would leave the old one playing.
            case MasterService.TYPE.BGM:
                AudioControlService.Instance.stopBgm();
                break;
        }

        _render();
    }

    /// <summary>
    /// Full rebuild from the model: every old object is destroyed and one new object is spawned for
    /// each active non-BGM row, so in-memory edits that were not saved are lost.
    /// </summary>
    private void _render()
    {
        foreach (var o in  objectList)
        {
            Destroy(o.gameObject);
        }

        this.objectList = new List<ObjectData>();
        var userItems = userItemModel.getItemListActive();
        foreach (var row in userItems) {
            MasterService.TYPE type = (MasterService.TYPE)row["type"];
            switch (type)
            {
                // BGM rows start a cross-fade to their track and add nothing to objectList.
                case MasterService.TYPE.BGM:
                    _playBgm(row);
                    break;
                default:
                    GameObject o = _instantiateItemObject(row);
                    ObjectData d = new ObjectData(o, row);
                    this.objectList.Add(d);
                    break;
            }
        }
        _setOrderBlurList();
    }

    private void _playBgm(DataRow row)
    {
        var itemMaster = MasterService.Instance.getItemMaster((int)row["master_id"]);
        AudioControlService.Instance.PlayBgmCrossFade(itemMaster["prefab_name"].Value);
    }

    /// <summary>
    /// Decorations share the DecorationBase prefab with a swapped sprite and a saved position.
    /// Other types load a whole prefab, named by the master's prefab_name, from Prefabs/Items.
    /// </summary>
    private GameObject _instantiateItemObject(DataRow row)
    {
        var itemMaster =  MasterService.Instance.getItemMaster((int)row["master_id"]);
        MasterService.TYPE type = (MasterService.TYPE)row["type"];
        switch (type)
        {
            case MasterService.TYPE.DECORATION:
                var o = __instDecorationItem(itemMaster, row);
                o.GetComponent<LayoutObject>().setLayoutAnimation(itemMaster["animation_type"].AsInt);
                return o;
            default:
                GameObject prefab = Resources.Load<GameObject>("Prefabs/Items/" + itemMaster["prefab_name"].Value);
                GameObject inst =
                    (GameObject)Instantiate(prefab);
                return inst;
        }
    }

    /// <summary>
    /// Tints decorations by depth: value = sortingOrder / count * 2, clamped to 0.7..1. With four
    /// decorations, orders 1, 2 and 3 give 0.5 → 0.7, then 1.0, then 1.5 → 1.0, so the back half is
    /// dimmed.
    /// </summary>
    private void _setOrderBlurList()
    {
        var objects = objectList.Where(o => (MasterService.TYPE)o.row["type"] == MasterService.TYPE.DECORATION)
            .OrderBy(o => o.gameObject.GetComponent<LayoutObject>().sortingOrder).ToList();
        var count = objects.Count;
        foreach (var o in objects)
        {
            float i = (float) o.gameObject.GetComponent<LayoutObject>().sortingOrder/((float) count)*2f;
            i = Mathf.Clamp(i, 0.7f, 1f);
            o.gameObject.GetComponent<LayoutObject>().setOrderBlurColor(i);
        }
    }

    private GameObject __instDecorationItem(SimpleJSON.JSONNode itemMaster, DataRow row)
    {
        float x = Convert.ToSingle(row["position_x"]);
        float y = Convert.ToSingle(row["position_y"]);
        GameObject prefab = Resources.Load<GameObject>("Prefabs/Items/DecorationBase");
        GameObject inst =
            (GameObject) Instantiate(prefab);
        var path = "Prefabs/DecorationSprites/" + itemMaster["prefab_name"].Value;
        Sprite sprite = Resources.Load<Sprite>(path);
        var spriteRenderer = inst.GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = sprite;
        // The collider is half the sprite's rendered bounds on each axis, so a 2 × 4 sprite gets a
        // 1 × 2 box. The focus marker takes its size from this collider.
        Vector2 collider_size = new Vector2(spriteRenderer.bounds.size.x / 2, spriteRenderer.bounds.size.y / 2);
        inst.GetComponent<BoxCollider2D>().size = collider_size;
        inst.transform.position = new Vector2(x, y);
        // Setting sortingOrder here relies on LayoutObject.Awake having cached its SpriteRenderer.
        // Unity runs Awake during Instantiate for an active prefab.
        inst.GetComponent<LayoutObject>().sortingOrder = (int)row["sorting_order"];
        return inst;
    }

    /// <summary>
    /// Seeds two starting items, but only when the model holds no items at all.
    /// </summary>
    private void _createFirstItemsToDB()
    {
        int count = userItemModel.getItemListAll().Count;
        if (count > 0) return;
        Dictionary<int, Vector3> items = new Dictionary<int, Vector3>();
        items.Add(401, Vector3.zero);
        items.Add(501, Vector3.zero);
        int sortingOrder = 1;
        foreach (KeyValuePair<int, Vector3> pair in items)
        {
            int master_id = pair.Key;
            Vector3 position = pair.Value;
            SimpleJSON.JSONNode master = MasterService.Instance.getItemMaster(master_id);
            MasterService.TYPE type = (MasterService.TYPE)master["type"].AsInt;
            userItemModel.addItemData(master_id, type);
            // The id comes from getLastInsertId, so addItemData must be called right before it.
            int id = userItemModel.getLastInsertId();
            userItemModel.setItemDataStatus(id, UserItemModel.STATUS.ACTIVE);
            // Only decorations get a position and an order; orders count up from 1 in the order
            // the dictionary yields its entries.
            if (type == MasterService.TYPE.DECORATION)
            {
                userItemModel.setItemDataPosition(id, position.x, position.y);
                userItemModel.setItemDataSortingOrder(id, sortingOrder);
                sortingOrder++;
            }
        }
    }
}
