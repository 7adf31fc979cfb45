/*
 * Checks the card prefab's setup, pictures, moves, layers and reuse by building the game scene's
 * card part by hand and then advancing engine time. Scene starts the host on fresh prefs, loads
 * the scene and adds a pool named Pool and a gameController. Card spawns a card from that pool,
 * sets its type and trap flag, runs SetupCard and advances the engine 1.2 seconds before anything
 * is read. Card needs Scene to have run first, since it finds the pool by name. A type is a kind
 * and an optional amount split by a slash, as in "M/7".
 */
using PathologicalGames;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CardTests
{
	/// <summary>The game scene's part for cards, as the example makes it.</summary>
	static gameController Scene(string prefs = "")
	{
		// Each call starts the host again on a new prefs file, so a test can call Scene twice to
		// switch modes, as the quest test does.
		Game.Start(prefs);
		SceneManager.LoadScene("GameScene");
		// Card finds this pool as PoolManager.Pools["Pool"], so the object's name must stay Pool.
		new GameObject("Pool").AddComponent<SpawnPool>();
		return new GameObject("GameController").AddComponent<gameController>();
	}

	static cardData Card(string type, bool trapped = false)
	{
		// Spawning through the pool lets a card be despawned and spawned again as the same
		// instance, which ReusedCardIsResetWhenSpawned relies on.
		cardData card = PoolManager.Pools["Pool"].Spawn(((GameObject)Resources.Load("card")).transform).GetComponent<cardData>();
		card.cardType = type;
		card.isTrapped = trapped;
		card.SetupCard(type);
		// With 1.2 seconds of engine time, the assertions see where setup tweens end rather than a
		// point on the way.
		Engine.Run(1.2f);
		return card;
	}

	/// <summary>
	/// Picture reads the sprite name of the card's image part, which is what the band table below
	/// checks.
	/// </summary>
	static string Picture(cardData card) => card.cardImg.GetComponent<tk2dSprite>().spriteName;

	static float Alpha(GameObject part) => part.GetComponent<tk2dSprite>().color.a;

	[Fact]
	public void J15_CardsAreSetUpFromTheirType()
	{
		gameController gc = Scene();
		// With headhuntAmount at 4, the headhunt card is expected to show 3, with its headcount
		// child at (-7, 32, 0).
		gc.headhuntAmount = 4;
		cardData goblin = Card("M/7");
		Assert.Equal(("Goblin", "7", "M3", "M"), (goblin.cardTextText.text, goblin.numberText.text, Picture(goblin), goblin.iconTop.GetComponent<tk2dSprite>().spriteName));
		Assert.Equal(new Color(1, 1, 1, 1), goblin.cardTextText.color);

		cardData headhunt = Card("headhunt");
		Assert.Equal(new Vector3(-7, 32, 0), headhunt.transform.Find("headcount(Clone)").localPosition);
		Assert.Equal("3", headhunt.numberText.text);

		cardData tamed = Card("tamed/4");
		// A tamed card takes a monster picture and sorts at 14, with its tamed icon above it at
		// 21.
		Assert.Equal(("Lamb", "M7", 14, 21), (tamed.cardTextText.text, Picture(tamed), tamed.GetComponent<tk2dSprite>().SortingOrder, tamed.tamedIcon.GetComponent<tk2dSprite>().SortingOrder));
		Assert.Equal(new Vector3(1, 1, 1), tamed.tamedIcon.transform.localScale);
		cardData poisoned = Card("poisened/5");
		Assert.Equal(("H3", 24, 1f), (Picture(poisoned), poisoned.GetComponent<tk2dSprite>().SortingOrder, Alpha(poisoned.poisenedIcon)));

		// The second argument sets isTrapped before SetupCard, and the chain is then expected to
		// be active and fully opaque.
		cardData trapped = Card("S/4", true);
		Assert.True(trapped.chain.activeSelf);
		Assert.Equal(1, Alpha(trapped.chain));

		// The Goblin, set up with 7, shows the icon M; raising the amount to 5 and redrawing must
		// change it to MDamage.
		goblin.amount = 5;
		goblin.DisplayValues();
		Assert.Equal("MDamage", goblin.iconTop.GetComponent<tk2dSprite>().spriteName);
	}

	[Fact]
	public void ShieldOfTwentyCompletesTheQuestOnce()
	{
		// In normal mode a shield of 20 completes the top avatar quest: the flag is stored in
		// ObscuredPrefs and a questBox is added under the controller.
		gameController gc = Scene("gameMode=normal");
		Card("D/20");
		Assert.True(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("avatarQuestTopDone1"));
		Assert.Equal("Quest complete\nRaise your shield to 20", gc.transform.Find("questBox(Clone)/text").GetComponent<TMP_Text>().text);
		// A second shield, at 21, must not add another box, so the controller still has a single
		// child; 4 seconds later the box has removed itself.
		Card("D/21");
		Assert.Single(gc.transform);
		Engine.Run(4);
		Assert.Empty(gc.transform);

		// Playtest mode starts a new scene on other prefs, where the same card leaves the flag
		// unset.
		Scene("gameMode=playtest");
		Card("D/20");
		Assert.False(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("avatarQuestTopDone1"));
	}

	[Fact]
	public void ReusedCardIsResetWhenSpawned()
	{
		Scene();
		cardData card = Card("headhunt");
		// Despawning parents the card back under the pool's own transform before the same prefab
		// is spawned again.
		PoolManager.Pools["Pool"].Despawn(card.transform, PoolManager.Pools["Pool"].transform);
		cardData again = PoolManager.Pools["Pool"].Spawn(((GameObject)Resources.Load("card")).transform).GetComponent<cardData>();
		Engine.Run(0.1f);
		// The pool hands back the same instance. Spawning alone, with no SetupCard, must reset the
		// amount, type, special flag, base sprite and headcount child, and leave the scale at
		// zero.
		Assert.Same(card, again);
		Assert.Equal((0, "", false, "cardBase"), (again.amount, again.cardType, again.specialCard, again.GetComponent<tk2dSprite>().spriteName));
		Assert.Null(again.transform.Find("headcount(Clone)"));
		Assert.Equal(new Vector3(0, 0, 0), again.transform.localScale);
	}

	/// <summary>
	/// Each row gives a type and the picture its suit and amount select. The names follow no single
	/// pattern: C/4 gives 2C while C/5 gives C3, so each band is listed. Tamed amounts use the M
	/// bands, with tamed/12 matching M/12, and poisened with no amount gives H1.
	/// </summary>
	[Theory]
	[InlineData("C/2", "C1")]
	[InlineData("C/4", "2C")]
	[InlineData("C/5", "C3")]
	[InlineData("C/6", "C4")]
	[InlineData("C/7", "C5")]
	[InlineData("S/2", "S0")]
	[InlineData("S/3", "S4")]
	[InlineData("S/6", "swordTemp")]
	[InlineData("S/7", "S3")]
	[InlineData("D/3", "D1")]
	[InlineData("D/7", "3D")]
	[InlineData("D/8", "2D")]
	[InlineData("H/3", "H1")]
	[InlineData("H/6", "H3")]
	[InlineData("H/8", "H2")]
	[InlineData("H/9", "7H")]
	[InlineData("M/2", "M8")]
	[InlineData("M/9", "M6")]
	[InlineData("M/12", "M4")]
	[InlineData("tamed/12", "M4")]
	[InlineData("poisened", "H1")]
	public void AmountPicksThePictureBand(string type, string picture)
	{
		Scene();
		Assert.Equal(picture, Picture(Card(type)));
	}

	[Fact]
	public void SpecialCardAmountIsFixedUnlessGivenAndHiddenAtZero()
	{
		Scene();
		// An amount after the slash overrides a special card's fixed value: shield/8 shows 8,
		// while a bare shield shows 5.
		Assert.Equal("8", Card("shield/8").numberText.text);
		Assert.Equal("5", Card("shield").numberText.text);
		// Doom has amount 0, and its number text is faded to alpha 0.
		cardData doom = Card("doom");
		Assert.Equal((0, 0f), (doom.amount, doom.numberText.color.a));
		Assert.Equal("doom", Picture(doom));
	}

	[Fact]
	public void J16_CardMovesEndWhereTheySay()
	{
		Scene();
		cardData card = Card("S/4");
		// z is set to 3 so the flip below can show that only x and y follow the target: the
		// target's z of 9 is not taken.
		card.transform.localPosition = new Vector3(10, 20, 3);
		// Hiding shows the back sprite and fades the background out, but leaves the position as it
		// was.
		card.HideCard();
		Engine.Run(0.5f);
		Assert.Equal(("cardBack", 0f), (card.GetComponent<tk2dSprite>().spriteName, Alpha(card.cardBg)));
		Assert.Equal(new Vector3(10, 20, 3), card.transform.localPosition);

		GameObject target = new GameObject("target");
		target.transform.localPosition = new Vector3(300, -400, 9);
		// After 0.8 seconds the card stands at the target's x and y and shows its base again, with
		// the background opaque.
		card.FlipVisible(target);
		Engine.Run(0.8f);
		Assert.Equal(new Vector3(300, -400, 3), card.transform.localPosition);
		Assert.Equal(("cardBase", 1f), (card.GetComponent<tk2dSprite>().spriteName, Alpha(card.cardBg)));

		card.DisplayBack();
		Assert.Equal("cardBack", card.GetComponent<tk2dSprite>().spriteName);
		// The shadow is switched on and slides to (50, -50, 0); DisableShadow brings it back to
		// the origin and switches it off, with the card's scale at 1.
		card.EnableShadow();
		Engine.Run(0.4f);
		Assert.Equal((true, new Vector3(50, -50, 0)), (card.shadow.activeSelf, card.shadow.transform.localPosition));
		card.DisableShadow();
		Engine.Run(0.4f);
		Assert.Equal((false, new Vector3(0, 0, 0), new Vector3(1, 1, 1)), (card.shadow.activeSelf, card.shadow.transform.localPosition, card.transform.localScale));

		// FadeOut(true) clears the image and text and moves the card: y ends at -360, which is 40
		// above the -400 the flip gave.
		card.FadeOut(true);
		Engine.Run(1.2f);
		Assert.Equal((0f, 0f, -360f), (Alpha(card.cardImg), card.cardTextText.color.a, card.transform.localPosition.y));
		card.FadeIn();
		Engine.Run(0.4f);
		Assert.Equal((1f, 1f), (Alpha(card.cardImg), card.numberText.color.a));
		// Deactivating dims only the image, to 0.3, so the pair is compared with ToleranceComparer
		// rather than exactly.
		card.DeactivateCard();
		Engine.Run(0.4f);
		Assert.Equal((0.3f, 1f), (Alpha(card.cardImg), Alpha(card.cardBg)), new ToleranceComparer());
		card.ActivateCard();
		Engine.Run(0.4f);
		Assert.Equal(1, Alpha(card.cardImg));
		// MakeCardTransparent acts at once, with no engine time, while the scale punch from Hit is
		// expected to have settled back to 1 after 1.1 seconds.
		card.MakeCardTransparent();
		Assert.Equal(0, Alpha(card.iconTop));
		card.Hit();
		Engine.Run(1.1f);
		Assert.Equal(new Vector3(1, 1, 1), card.transform.localScale);
	}

	[Fact]
	public void LayersEquipTrapAndWeaponCounter()
	{
		Scene();
		cardData card = Card("M/5");
		// The card is trapped first so that its chain also gets a layer.
		card.Trap();
		// From a base of 30 the parts sort at fixed offsets: shadow 29, card 30, background 31,
		// image 32, number background and top icon 34, number text and chain 35, card text 36.
		card.MoveCardToLayer(30);
		Assert.Equal((29, 30, 31, 32, 34, 34, 35, 36, 35), (card.shadow.GetComponent<tk2dSprite>().SortingOrder, card.GetComponent<tk2dSprite>().SortingOrder, card.cardBg.GetComponent<tk2dSprite>().SortingOrder,
			card.cardImg.GetComponent<tk2dSprite>().SortingOrder, card.numberBg.GetComponent<tk2dSprite>().SortingOrder, card.iconTop.GetComponent<tk2dSprite>().SortingOrder,
			card.numberText.GetComponent<MeshRenderer>().sortingOrder, card.cardTextText.GetComponent<MeshRenderer>().sortingOrder, card.chain.GetComponent<tk2dSprite>().SortingOrder));

		// Equipping on the left closes the top icon and lifts it to y 180; the chain from Trap
		// stays at full scale and alpha.
		card.DisplayEquip("left");
		Engine.Run(1.2f);
		Assert.Equal(("equipClosed", 180f), (card.iconTop.GetComponent<tk2dSprite>().spriteName, card.iconTop.transform.localPosition.y));
		Assert.Equal((new Vector3(1, 1, 1), 1f), (card.chain.transform.localScale, Alpha(card.chain)));

		// For arguments 2 and 5 the card text becomes a newline followed by 2/5.
		card.DisplayWeaponCounter(2, 5);
		Assert.Equal("\n2/5", card.cardTextText.text);
	}

	/// <summary>
	/// Compares float pairs within 0.01 on each item. GetHashCode gives 0 for all pairs, so any two
	/// pairs that Equals matches also have equal hashes.
	/// </summary>
	class ToleranceComparer : System.Collections.Generic.IEqualityComparer<(float, float)>
	{
		public bool Equals((float, float) a, (float, float) b) => System.Math.Abs(a.Item1 - b.Item1) < 0.01f && System.Math.Abs(a.Item2 - b.Item2) < 0.01f;

		public int GetHashCode((float, float) value) => 0;
	}
}
