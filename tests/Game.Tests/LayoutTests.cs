using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LayoutTests
{
	/// <summary>The placed decoration showing the named sprite, or null.</summary>
	static LayoutObject deco(string name)
	{
		return UnityEngine.Object.FindObjectsOfType<LayoutObject>().SingleOrDefault(o => o.GetComponent<SpriteRenderer>().sprite.name.EndsWith("/" + name));
	}

	[Fact]
	public void layoutModeMovesSortsDeletesAndKeepsIt()
	{
		var g = new Game().boot(before: _ => SaveWrapper.setInt(KeyDefine.POINT_KEY, 100));
		g.run("click LayoutButton");
		// each bought decoration is placed at (0, 2), in front of the others
		foreach (var item in new[] { "Seaweed", "Coral", "Kelp" }) {
			g.run("click ShopButton");
			g.run("click Plants", "click " + item + "/BuyButton");
			// the row re-renders: its star shows and a small icon stays at 0.6
			var row = GameObject.FindGameObjectsWithTag("ItemRow").Single(r => r.transform.FindChild("NameText").GetComponent<Text>().text == item).transform;
			Assert.Equal(1f, row.FindChild("StarImage").GetComponent<Image>().color.a);
			Assert.Equal(item == "Coral" ? 0.6f : 1f, row.FindChild("Image").localScale.x, 3);
		}
		Assert.Equal(3, deco("Kelp").sortingOrder);

		// Kelp (in front) is selected, dragged away and sent to the back
		g.run("tap 0 2", "drag 0 2 2 -1", "click Container/MostBackButton", "click Container/OkButton");
		Assert.Equal(new Vector3(2, -1, 0), deco("Kelp").transform.position);
		// Coral is now in front at (0, 2): delete it
		g.run("tap 0 2", "click Container/DeleteButton", "click SaveButton");

		g.restart();
		Assert.Null(deco("Coral"));
		Assert.Equal(new Vector3(2, -1, 0), deco("Kelp").transform.position);
		Assert.Equal(1, deco("Kelp").sortingOrder);
		Assert.Equal(new Vector3(0, 2, 0), deco("Seaweed").transform.position);
		Assert.Equal(2, deco("Seaweed").sortingOrder);

		// Undo puts every decoration away
		g.run("click LayoutButton", "click UndoButton", "click OK", "wait 0.1");
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<LayoutObject>());
		Assert.DoesNotContain(Game.find<UserItemModel>().getItemListActive(), r => (MasterService.TYPE)r["type"] == MasterService.TYPE.DECORATION);
	}

	[Fact]
	public void sortShiftsOrdersAndSaveRenumbers()
	{
		new Game().boot(before: _ => {
			var items = Game.find<UserItemModel>();
			foreach (var master in new[] { 101, 102, 103 }) {
				items.addItemData(master, MasterService.TYPE.DECORATION);
				int id = items.getLastInsertId();
				items.setItemDataStatus(id, UserItemModel.STATUS.ACTIVE);
				items.setItemDataSortingOrder(id, id);
			}
		});
		var layout = Game.find<LayoutManager>();
		var all = new[] { deco("Seaweed"), deco("Coral"), deco("Kelp") };
		string orders() => string.Join(",", all.Select(o => o.sortingOrder));
		void sort(int i, string type) => layout.sort(all[i].gameObject, type);

		// Front and Back swap with the nearest neighbour
		sort(0, "Front");
		Assert.Equal("2,1,3", orders());
		sort(0, "Back");
		Assert.Equal("1,2,3", orders());
		sort(1, "Front");
		Assert.Equal("1,3,2", orders());
		sort(1, "Back");
		Assert.Equal("1,2,3", orders());
		sort(0, "MostFront");
		Assert.Equal("4,2,3", orders());
		sort(2, "MostBack");
		Assert.Equal("4,2,1", orders());
		sort(2, "Back");
		sort(2, "Back");
		Assert.Equal("4,2,0", orders());
		// save closes the gaps and stores the orders
		layout.save();
		Assert.Equal("3,2,1", orders());
		Assert.Equal(new[] { 3, 2, 1 }, Game.find<UserItemModel>().getItemListActive().Select(r => (int)r["sorting_order"]));
	}
}
