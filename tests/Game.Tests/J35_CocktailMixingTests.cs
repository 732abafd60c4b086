/*
 * Drives the kitchen drink mixer through keyboard input and checks the result. The Kitchen helper
 * builds a trigger object with dialog components and a mixer that holds three recipes, and each
 * test presses keys at it. The tests then read the mixer's state, its three-slot Mix array, the
 * dialog it switches on and the item it puts in the player's inventory. Kitchen first writes items
 * 13 and 14 into the tagged item database, so the cocktail ids in the recipes name items that
 * exist.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using K = KitchenDrinksMixScript.KitchenItems;
using States = Explore_Movement.Player_States;

public class J35_CocktailMixingTests : SceneTest {
	/// <summary>
	/// With no ingredients given, Recipe is an empty array, as for the Mystery Mix entry.
	/// </summary>
	static CocktailsBuilder Drink (string name, int id, params K[] recipe) {
		return new CocktailsBuilder { Cocktail = name, ItemId = id, Recipe = recipe };
	}

	// the kitchen the player stands in: its trigger, its dialog box (DialogScript off until a drink is made), the mixer
	static KitchenDrinksMixScript Kitchen () {
		// Entries 13 and 14 match the ItemId of the Margarita and Mystery Mix recipes below, so
		// the inventory checks look up ids the database holds.
		ItemDatabase db = GameObject.FindWithTag("Item Database").GetComponent<ItemDatabase>();
		db.ItemsCompendium[13] = new ItemAspects("Margarita", 13, "", 0, 0, 0, 0, ItemAspects.ItemType.Cocktail);
		db.ItemsCompendium[14] = new ItemAspects("Mystery Mix", 14, "", 0, 0, 0, 0, ItemAspects.ItemType.Cocktail);
		GameObject k = Obj("Kitchen", y: 1);
		Box(k, 2, trigger: true);
		Add<AudioSource>(k);
		// Each dialog component is added and filled in turn. DialogScript is then switched off, so
		// the tests can use its enabled flag as the sign that the bartender has started talking.
		foreach (System.Type t in new[] { typeof(DialogIconScript), typeof(DialogBoxScript), typeof(DialogScript) })
			Rig.Fill((MonoBehaviour)k.AddComponent(t));
		k.GetComponent<DialogScript>().enabled = false;
		KitchenDrinksMixScript mixer = Add<KitchenDrinksMixScript>(k, w => {
			// Three slots, one per ingredient of the longest recipe. An empty slot reads K.None,
			// as the first test checks after a drink is made.
			w.Mix = new K[3];
			w.ItemNamer = new string[2];
			w.ItemDescr = new string[1];
			w.LetterStyles = new[] { new GUIStyle(), new GUIStyle() };
			// The recipes carry item ids 12, 13 and 14. The last has no ingredients, and the
			// second test expects it for a mix that matches no recipe.
			w.Cocktails = new List<CocktailsBuilder> { Drink("Screwdriver", 12, K.Vodka, K.OrangeJuice, K.OrangeJuice),
				Drink("Margarita", 13, K.Tequila, K.Lime, K.Salt), Drink("Mystery Mix", 14) };
			// Thirteen values, all zero except 0.1 at indices 5 and 8, 0.25 at index 7 and 1 at
			// index 9.
			w.Values = Enumerable.Range(0, 13).Select(i => new FloatsBuilder { ParamValue = i == 5 || i == 8 ? 0.1f : i == 7 ? 0.25f : i == 9 ? 1 : 0 }).ToList();
			// One dialog per recipe, in the same order. Their first lines, "Drink 0" to "Drink 2",
			// tell a test which cocktail was chosen; for example the Margarita at index 1 gives
			// "Drink 1".
			w.Dialogs = Enumerable.Range(0, 3).Select(i => new DialogPrefChooserScript { Dialogs = { new DialogBuilder { Name = "Bartender", Line1 = "Drink " + i, Line2 = "", Line3 = "" } } }).ToList();
		});
		Rig.Fill(mixer);
		k.SetActive(true);
		return mixer;
	}

	/// <summary>
	/// Presses each key in order, then fails the test if any error was logged along the way.
	/// </summary>
	static void Keys (params KeyCode[] keys) {
		foreach (KeyCode key in keys)
			Press(key);
		NoErrors();
	}

	[Fact]
	public void MixingTequilaLimeAndSaltMakesAMargaritaAndTheBartenderTalks () {
		Explore_Movement m = Rig.Player();
		KitchenDrinksMixScript k = Kitchen();
		Run(5);
		Keys(KeyCode.Return);
		Assert.Equal(KitchenDrinksMixScript.KitchenStates.Active, k.CurrKitchenState);
		Assert.Equal(States.Other, m.Over_State);
		Assert.Contains(GUI.DrawList, d => d.Texture != null && d.Texture.name == "GuiElements 0");	// the kitchen panel
		Assert.Contains(GUI.DrawList, d => d.Texture != null && d.Texture.name == "GuiElements 6");	// tequila among the bottles
		// Right then Up puts the cursor on tequila. The next batch adds tequila, goes left and up
		// to lime and adds it, then left to salt and adds it, after which the cursor rests on the
		// mix command.
		Keys(KeyCode.RightArrow, KeyCode.UpArrow);
		Assert.Equal(K.Tequila, k.CurrSelection);
		Keys(KeyCode.Return, KeyCode.LeftArrow, KeyCode.UpArrow, KeyCode.Return, KeyCode.LeftArrow, KeyCode.Return);
		Assert.Equal(new[] { K.Tequila, K.Lime, K.Salt }, k.Mix);
		Assert.Equal(K.Mix, k.CurrSelection);
		Keys(KeyCode.Return);
		Assert.Equal(KitchenDrinksMixScript.KitchenStates.Mixing, k.CurrKitchenState);
		DialogScript talk = k.GetComponent<DialogScript>();
		// Mixing takes several frames, so the test waits up to 200 of them for the dialog to
		// switch on.
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 200));
		NoErrors();
		Assert.Equal("Drink 1", talk.Dialogs[0].Line1);
		Assert.True(m.GetComponent<PlayerInventory>().CheckIfInventoryContains(13));
		// The mix is emptied once the drink is handed over.
		Assert.Equal(new[] { K.None, K.None, K.None }, k.Mix);
		Run(30);
		// Two Returns page through the bartender's lines until the dialog closes.
		Keys(KeyCode.Return, KeyCode.Return);
		Assert.True(EngineLoop.RunUntil(() => !talk.enabled, 100));
		NoErrors();
		Assert.Equal(States.Exploring, m.Over_State);

		Run(5);
		Keys(KeyCode.Return);	// holding a cocktail, the kitchen stays shut
		Assert.Equal(KitchenDrinksMixScript.KitchenStates.Inactive, k.CurrKitchenState);
		Assert.Equal(States.Exploring, m.Over_State);
	}

	[Fact]
	public void BackspaceTakesOutTheLastIngredientThenLeavesAndAMixWithNoRecipeGivesTheLastCocktail () {
		Explore_Movement m = Rig.Player();
		KitchenDrinksMixScript k = Kitchen();
		Run(5);
		// Return opens the kitchen, Down moves to beer, and Return puts beer in the first slot.
		Keys(KeyCode.Return, KeyCode.DownArrow, KeyCode.Return);
		Assert.Equal(K.Beer, k.Mix[0]);
		// The first Backspace empties the last filled slot and leaves the kitchen open. A second
		// one, on an empty mix, closes it.
		Keys(KeyCode.Backspace);
		Assert.Equal(K.None, k.Mix[0]);
		Assert.Equal(KitchenDrinksMixScript.KitchenStates.Active, k.CurrKitchenState);
		Keys(KeyCode.Backspace);
		Assert.Equal(KitchenDrinksMixScript.KitchenStates.Inactive, k.CurrKitchenState);
		Assert.Equal(States.Exploring, m.Over_State);

		Run(5);
		// The kitchen reopens because the first visit made no drink. Beer goes in, then two Rights
		// reach cola, which is added twice.
		Keys(KeyCode.Return, KeyCode.DownArrow, KeyCode.Return, KeyCode.RightArrow, KeyCode.RightArrow, KeyCode.Return, KeyCode.Return);
		Assert.Equal(new[] { K.Beer, K.Cola, K.Cola }, k.Mix);
		Keys(KeyCode.Return);
		DialogScript talk = k.GetComponent<DialogScript>();
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 200));
		NoErrors();
		// No recipe matches beer and two colas, so the last recipe is used: dialog index 2 and
		// item id 14.
		Assert.Equal("Drink 2", talk.Dialogs[0].Line1);
		Assert.True(m.GetComponent<PlayerInventory>().CheckIfInventoryContains(14));
	}
}
