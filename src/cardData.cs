/*
 * Builds and animates one playing card: a caller writes a "type/value" string into cardType and
 * calls SetupCard, which splits it, picks the picture, label, colours and overlays, then calls
 * DisplayValues to write the number. Later calls work on the same fixed set of child sprites and
 * two TextMeshPro labels, tweening their alpha, sorting order and transform for flips, fades,
 * dimming, a lifted shadow, equip icons and a chain overlay. Three tk2d sprite collections are
 * shared between cards through scene objects found by their "(Clone)" names, and a gameController
 * found by name supplies sort layers and the headhunt count. OnSpawned clears per-card state that
 * SetupCard itself never resets, such as specialCard and isTrapped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime;
using CodeStage.AntiCheat.ObscuredTypes;
using pumpkin.display;
using Holoville.HOTween;
using I2.Loc;
using TMPro;
using UnityEngine;

/// <summary>
/// The GameObject and TMP_Text fields are wired on the prefab; most methods dereference them
/// without null checks, and only chain, tamedIcon and poisenedIcon are null-checked, in Awake and
/// at the start of SetupCard.
/// </summary>
public class cardData : MonoBehaviour
{
	/// <summary>
	/// Holds the raw "type/value" string until SetupCard splits it and keeps only the type part, so
	/// "D/5" becomes "D". A one-character type takes the plain card path; a longer one takes the
	/// special path.
	/// </summary>
	public string cardType;

	/// <summary>
	/// Localized label text; SetupCard sets it and DisplayValues writes it into cardTextText again,
	/// which also replaces any text shown by DisplayWeaponCounter.
	/// </summary>
	public string cardText;

	/// <summary>
	/// Corner icon whose sprite is changed by SetupCard, DisplayValues and CoDisplayEquip;
	/// OnSpawned puts it back at local (-93, 167, 0).
	/// </summary>
	public GameObject iconTop;

	/// <summary>
	/// Hidden in Awake and shown only between EnableShadow and DisableShadow; MoveCardToLayer sorts
	/// it one below the card.
	/// </summary>
	public GameObject shadow;

	public GameObject cardBg;

	public GameObject numberBg;

	/// <summary>
	/// Main picture, chosen by SetupCard from the type and, for most plain types, from amount.
	/// </summary>
	public GameObject cardImg;

	/// <summary>
	/// Overlay shown by Trap; the other methods change its alpha or sorting only while isTrapped is
	/// set.
	/// </summary>
	public GameObject chain;

	/// <summary>
	/// Overlay for the "tamed" type; the other methods touch it only when cardType equals "tamed".
	/// </summary>
	public GameObject tamedIcon;

	/// <summary>
	/// Overlay for the "poisened" type; the other methods touch it only when cardType equals
	/// "poisened".
	/// </summary>
	public GameObject poisenedIcon;

	public TMP_Text cardTextText;

	public TMP_Text numberText;

	/// <summary>
	/// Number parsed from the value part of cardType. Several visibility choices test amount &gt;
	/// 0, so a zero amount keeps the number hidden on special cards and in FadeIn.
	/// </summary>
	public int amount;

	/// <summary>
	/// Palette key read by SetupCard and DisplayValues; SetupCard assigns "red", "purple" or
	/// "black", and any value other than the four checked strings leaves the label colours as they
	/// are.
	/// </summary>
	public string color;

	/// <summary>
	/// Copy of amount taken at the end of SetupCard; DisplayValues compares against it to spot a
	/// lowered "M" card.
	/// </summary>
	public int maxAmount;

	/// <summary>
	/// Set true for every multi-character type, then set false again for "tamed" and "poisened".
	/// DisplayValues, MoveCardToLayer, CoHideCard, CoFlipVisible and FadeOut branch on it.
	/// </summary>
	public bool specialCard;

	/// <summary>
	/// Must be set before SetupCard for the particle child to be created; the other methods touch
	/// the particle only when this and specialCard are both true.
	/// </summary>
	public bool specialParticle;

	/// <summary>
	/// If set before SetupCard, SetupCard calls Trap; Trap also sets it, after which chain is
	/// included in fades, dimming and sorting.
	/// </summary>
	public bool isTrapped;

	/// <summary>
	/// Within this class it is only cleared, by OnSpawned.
	/// </summary>
	public bool isBashed;

	/// <summary>
	/// Blue tint used for special card numbers, labels and icons; assigned in Awake.
	/// </summary>
	private Color32 specialCardColor;

	/// <summary>
	/// Particle child created by SetupCard; FadeOut destroys it, and OnSpawned destroys any child
	/// left with the clone name.
	/// </summary>
	private GameObject specialCardParticle;

	private tk2dSpriteCollectionData specialCardCollection;

	private tk2dSpriteCollectionData specialCardCollection2;

	/// <summary>
	/// Awake does not create this collection in ConstructedScene or ShopScene, so there it stays
	/// null unless a clone already exists in the scene.
	/// </summary>
	private tk2dSpriteCollectionData cardCollection;

	/// <summary>
	/// Stays null when the scene has no "GameController" object; the "tamed" and "poisened" cases,
	/// the GameScene headhunt counter, the quest check and UpdateHeadHuntAmount all dereference it.
	/// </summary>
	private gameController GC;

	/// <summary>
	/// Each shared collection is looked up by its "(Clone)" name first, the name Unity gives an
	/// instantiated copy, and only instantiated from Resources when none exists, so the first card
	/// to wake creates it and later cards reuse it.
	/// </summary>
	private void Awake()
	{
		// Alpha byte.MaxValue makes the tint fully opaque.
		specialCardColor = new Color32(69, 186, 218, byte.MaxValue);
		if (GameObject.Find("collectionCardSpecial(Clone)"))
		{
			specialCardCollection = GameObject.Find("collectionCardSpecial(Clone)").GetComponent<tk2dSpriteCollectionData>();
		}
		else
		{
			specialCardCollection = (tk2dSpriteCollectionData)UnityEngine.Object.Instantiate(Resources.Load("collectionCardSpecial", typeof(tk2dSpriteCollectionData)));
		}
		if (GameObject.Find("collectionCardSpecial2(Clone)"))
		{
			specialCardCollection2 = GameObject.Find("collectionCardSpecial2(Clone)").GetComponent<tk2dSpriteCollectionData>();
		}
		else
		{
			specialCardCollection2 = (tk2dSpriteCollectionData)UnityEngine.Object.Instantiate(Resources.Load("collectionCardSpecial2", typeof(tk2dSpriteCollectionData)));
		}
		if (GameObject.Find("collectionCards(Clone)"))
		{
			cardCollection = GameObject.Find("collectionCards(Clone)").GetComponent<tk2dSpriteCollectionData>();
		}
		else if (LoadManager.GetCurrentScene() != "ConstructedScene" && LoadManager.GetCurrentScene() != "ShopScene")
		{
			cardCollection = (tk2dSpriteCollectionData)UnityEngine.Object.Instantiate(Resources.Load("collectionCards", typeof(tk2dSpriteCollectionData)));
		}
		if (GameObject.Find("GameController"))
		{
			GC = GameObject.Find("GameController").GetComponent<gameController>();
		}
		// The overlays start hidden and are shown only by Trap or by SetupCard's "tamed" and
		// "poisened" cases.
		if (chain != null)
		{
			chain.SetActive(false);
		}
		if (tamedIcon != null)
		{
			tamedIcon.SetActive(false);
		}
		if (poisenedIcon != null)
		{
			poisenedIcon.SetActive(false);
		}
		// shadow has no null check here, unlike the three overlays above.
		shadow.SetActive(false);
	}

	/// <summary>
	/// Returns a reused card to a blank state. Collections still null are found by name, so their
	/// clones must already exist in the scene, or GetComponent is called on a null result.
	/// </summary>
	private void OnSpawned()
	{
		if (specialCardCollection == null)
		{
			specialCardCollection = GameObject.Find("collectionCardSpecial(Clone)").GetComponent<tk2dSpriteCollectionData>();
		}
		if (specialCardCollection2 == null)
		{
			specialCardCollection2 = GameObject.Find("collectionCardSpecial2(Clone)").GetComponent<tk2dSpriteCollectionData>();
		}
		if (cardCollection == null)
		{
			cardCollection = GameObject.Find("collectionCards(Clone)").GetComponent<tk2dSpriteCollectionData>();
		}
		// Zero scale leaves the card invisible until a caller scales it up.
		base.transform.position = new Vector3(0f, 0f, 0f);
		base.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
		base.transform.localScale = new Vector3(0f, 0f, 0f);
		// Removes children created by an earlier SetupCard so a reused card does not collect
		// duplicates; Destroy takes effect at the end of the frame.
		if (base.gameObject.transform.Find("headcount(Clone)"))
		{
			UnityEngine.Object.Destroy(base.gameObject.transform.Find("headcount(Clone)").gameObject);
		}
		if (base.gameObject.transform.Find("specialCardParticle(Clone)"))
		{
			UnityEngine.Object.Destroy(base.gameObject.transform.Find("specialCardParticle(Clone)").gameObject);
		}
		base.gameObject.GetComponent<BoxCollider>().enabled = true;
		// CoHideCard and DisplayBack switch the base sprite to "cardBack", so the face sprite is
		// restored here.
		base.gameObject.GetComponent<tk2dSprite>().SetSprite(cardCollection, "cardBase");
		// These are cleared here because SetupCard only ever sets specialCard true and reads
		// isTrapped as input.
		specialCard = false;
		specialParticle = false;
		amount = 0;
		maxAmount = 0;
		isTrapped = false;
		isBashed = false;
		cardType = string.Empty;
		cardText = string.Empty;
		// Stops animations left running from the card's earlier use, such as the final slide of
		// CoFlipVisible, so they do not move the reset card.
		iTween.Stop(base.gameObject);
		iTween.Stop(iconTop);
		// Undoes any offset left by CoDisplayEquip.
		iconTop.transform.localPosition = new Vector3(-93f, 167f, 0f);
		tk2dSprite chainSprite = chain.GetComponent<tk2dSprite>();
		// Overlays go to alpha 0; Trap and SetupCard fade them back in when needed.
		chainSprite.color = new Color(chainSprite.color.r, chainSprite.color.g, chainSprite.color.b, 0f);
		tk2dSprite tamedSprite = tamedIcon.GetComponent<tk2dSprite>();
		tamedSprite.color = new Color(tamedSprite.color.r, tamedSprite.color.g, tamedSprite.color.b, 0f);
		tk2dSprite poisenedSprite = poisenedIcon.GetComponent<tk2dSprite>();
		poisenedSprite.color = new Color(poisenedSprite.color.r, poisenedSprite.color.g, poisenedSprite.color.b, 0f);
		// With layer 4 the shadow sorts at 3 and the two labels at 9 and 10.
		MoveCardToLayer(4);
		// Everything FadeOut, DisplayBack, MakeCardTransparent or CoHideCard made transparent is
		// made fully opaque again; the three overlays stay transparent.
		tk2dSprite[] sprites = new tk2dSprite[6]
		{
			base.gameObject.GetComponent<tk2dSprite>(),
			cardBg.GetComponent<tk2dSprite>(),
			cardImg.GetComponent<tk2dSprite>(),
			numberBg.GetComponent<tk2dSprite>(),
			iconTop.GetComponent<tk2dSprite>(),
			shadow.GetComponent<tk2dSprite>()
		};
		TMP_Text[] texts = new TMP_Text[2] { numberText, cardTextText };
		foreach (tk2dSprite sprite in sprites)
		{
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1f);
		}
		foreach (TMP_Text text in texts)
		{
			text.color = new Color(text.color.r, text.color.g, text.color.b, 1f);
		}
	}

	/// <summary>
	/// Expects cardType already set to "type/value". For example "D/5" gives type "D", amount 5,
	/// picture "3D", colour red and the "cardtype.D" label; "shield" gives a special card with a
	/// preset amount of 5. Visibility flags such as specialParticle and isTrapped must be set
	/// before the call.
	/// </summary>
	public void SetupCard(string newCardText)
	{
		if (tamedIcon != null)
		{
			tamedIcon.SetActive(false);
		}
		if (poisenedIcon != null)
		{
			poisenedIcon.SetActive(false);
		}
		// The type part replaces cardType so every later comparison in this class sees only the
		// type.
		string[] parts = cardType.Split('/');
		cardType = parts[0];
		// Type length alone picks the path: one character is a plain card, anything longer is
		// special.
		if (cardType.Length > 1)
		{
			// Default for the special path; the "tamed" and "poisened" cases set it back to false.
			specialCard = true;
			cardText = ScriptLocalization.Get("cardtype." + cardType);
			// Skipped in the two scenes where Awake leaves cardCollection unset.
			if (LoadManager.GetCurrentScene() != "ConstructedScene" && LoadManager.GetCurrentScene() != "ShopScene")
			{
				iconTop.GetComponent<tk2dSprite>().SetSprite(cardCollection, "X");
			}
			color = "purple";
			// The particle sorts 6 above the base sprite, the same offset MoveCardToLayer later
			// applies.
			if (specialParticle)
			{
				specialCardParticle = UnityEngine.Object.Instantiate(Resources.Load("specialCardParticle")) as GameObject;
				specialCardParticle.transform.parent = base.gameObject.transform;
				specialCardParticle.transform.localPosition = new Vector3(0f, 0f, 1f);
				specialCardParticle.transform.localScale = new Vector3(1f, 1f, 1f);
				specialCardParticle.GetComponent<SortingLayerExposed>().order = base.gameObject.GetComponent<tk2dSprite>().SortingOrder + 6;
				specialCardParticle.GetComponent<SortingLayerExposed>().UpdateOrder();
				// Only at these exact screen widths is the particle start size changed to 55.
				if (Screen.width == 1536 || Screen.width == 1080)
				{
					specialCardParticle.GetComponent<ParticleSystem>().startSize = 55f;
				}
			}
			// The number starts hidden; the cases that show a count make numberBg opaque and tint
			// numberText.
			numberBg.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);
			numberText.color = new Color(1f, 1f, 1f, 0f);
			// Preset amounts of 3 or 5 apply only when no value part follows; the check after the
			// switch replaces them.
			switch (cardType)
			{
			// Outside GameScene this is the only picture; in GameScene the end of SetupCard sets
			// it again and adds the counter child.
			case "headhunt":
				cardImg.GetComponent<tk2dSprite>().SetSprite(specialCardCollection, cardType);
				numberBg.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
				amount = 3;
				numberText.color = specialCardColor;
				break;
			case "shield":
				cardImg.GetComponent<tk2dSprite>().SetSprite(specialCardCollection, cardType);
				numberBg.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
				amount = 5;
				numberText.color = specialCardColor;
				break;
			case "buff":
				cardImg.GetComponent<tk2dSprite>().SetSprite(specialCardCollection, cardType);
				amount = 5;
				numberBg.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
				numberText.color = specialCardColor;
				break;
			case "swipe":
				cardImg.GetComponent<tk2dSprite>().SetSprite(specialCardCollection, cardType);
				amount = 3;
				numberBg.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
				numberText.color = specialCardColor;
				break;
			// These cases show no count. If a value part is present, amount becomes positive and
			// the purple branch below tints numberText, while numberBg stays transparent.
			case "poisen":
				cardImg.GetComponent<tk2dSprite>().SetSprite(specialCardCollection2, "poisen");
				break;
			case "doom":
				cardImg.GetComponent<tk2dSprite>().SetSprite(specialCardCollection2, "doom");
				break;
			case "bribe":
				cardImg.GetComponent<tk2dSprite>().SetSprite(specialCardCollection2, "bribe");
				break;
			case "stab":
				cardImg.GetComponent<tk2dSprite>().SetSprite(specialCardCollection2, "stab");
				break;
			case "heist":
				cardImg.GetComponent<tk2dSprite>().SetSprite(specialCardCollection2, "heist");
				amount = 3;
				numberBg.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
				numberText.color = specialCardColor;
				break;
			case "tame":
				cardImg.GetComponent<tk2dSprite>().SetSprite(specialCardCollection2, "tame");
				break;
			case "feast":
				cardImg.GetComponent<tk2dSprite>().SetSprite(specialCardCollection2, "feast");
				break;
			case "chaos":
				cardImg.GetComponent<tk2dSprite>().SetSprite(specialCardCollection2, "chaos");
				break;
			case "faith":
				cardImg.GetComponent<tk2dSprite>().SetSprite(specialCardCollection2, "faith");
				amount = 3;
				numberBg.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
				numberText.color = specialCardColor;
				break;
			case "champion":
				cardImg.GetComponent<tk2dSprite>().SetSprite(specialCardCollection2, "champion");
				break;
			// Requires a value part; "tamed/4" gives amount 4, picture "M7" and the "monster.lamb"
			// label. The card then behaves as a plain black card with an "M" icon and a popped-in
			// overlay.
			case "tamed":
			{
				amount = int.Parse(parts[1]);
				// No collection is passed, so the name "M" is looked up in the icon's current
				// collection.
				iconTop.GetComponent<tk2dSprite>().SetSprite("M");
				numberBg.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
				specialCard = false;
				color = "black";
				// Amounts of 2 or less, including zero and negatives, use "M8"; 10 and above fall
				// through to "M4".
				if (amount <= 2)
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "M8");
					cardText = ScriptLocalization.Get("monster.flea");
				}
				else if (amount == 3)
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "M1");
					cardText = ScriptLocalization.Get("monster.raven");
				}
				else if (amount == 4)
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "M7");
					cardText = ScriptLocalization.Get("monster.lamb");
				}
				else if (amount == 5)
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "M2");
					cardText = ScriptLocalization.Get("monster.slime");
				}
				else if (amount == 6)
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "M9");
					cardText = ScriptLocalization.Get("monster.goat");
				}
				else if (amount == 7)
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "M3");
					cardText = ScriptLocalization.Get("monster.goblin");
				}
				else if (amount == 8)
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "M5");
					cardText = ScriptLocalization.Get("monster.spider");
				}
				else if (amount == 9)
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "M6");
					cardText = ScriptLocalization.Get("monster.troll");
				}
				else
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "M4");
					cardText = ScriptLocalization.Get("monster.souleater");
				}
				// The overlay starts at scale 0, bounces to 1 over a second and fades to opaque
				// over 0.4 seconds.
				tamedIcon.SetActive(true);
				tamedIcon.transform.localScale = new Vector3(0f, 0f, 0f);
				// cardType is already "tamed" here, so MoveCardToLayer also sorts tamedIcon at
				// layer + 7.
				MoveCardToLayer(GC.GetNextHighestSortLayer());
				tk2dSprite tamedSprite = tamedIcon.GetComponent<tk2dSprite>();
				HOTween.To(tamedSprite, 0.4f, new TweenParms().Prop("color", new Color(tamedSprite.color.r, tamedSprite.color.g, tamedSprite.color.b, 1f)));
				iTween.ScaleTo(tamedIcon, iTween.Hash("x", 1f, "y", 1f, "z", 1f, "islocal", true, "easeType", "easeOutBounce", "time", 1f));
				break;
			}
			// The value part is optional; without it amount stays 0 and the picture is "H1". The
			// label comes from "cardtype.H" and the colour is red.
			case "poisened":
			{
				amount = 0;
				if (parts.Length > 1)
				{
					amount = int.Parse(parts[1]);
				}
				iconTop.GetComponent<tk2dSprite>().SetSprite("H");
				numberBg.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
				specialCard = false;
				color = "red";
				cardText = ScriptLocalization.Get("cardtype.H");
				// Turns off emission of whichever particle the field holds, including one just
				// created above when specialParticle is set.
				if (specialCardParticle)
				{
					ParticleSystem.EmissionModule emission = specialCardParticle.GetComponent<ParticleSystem>().emission;
					emission.enabled = false;
				}
				// Same thresholds as the plain "H" card: 3 or less "H1", 4 to 6 "H3", 7 or 8 "H2",
				// 9 and above "7H".
				if (amount <= 3)
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "H1");
				}
				else if (amount > 3 && amount <= 6)
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "H3");
				}
				else if (amount > 6 && amount <= 8)
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "H2");
				}
				else
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "7H");
				}
				poisenedIcon.SetActive(true);
				// cardType is already "poisened", so MoveCardToLayer sorts poisenedIcon at layer +
				// 3.
				MoveCardToLayer(GC.GetNextHighestSortLayer());
				tk2dSprite poisenedSprite = poisenedIcon.GetComponent<tk2dSprite>();
				HOTween.To(poisenedSprite, 0.7f, new TweenParms().Prop("color", new Color(poisenedSprite.color.r, poisenedSprite.color.g, poisenedSprite.color.b, 1f)));
				break;
			}
			// Any other multi-character type uses its own name as the sprite name in the first
			// special collection.
			default:
				cardImg.GetComponent<tk2dSprite>().SetSprite(specialCardCollection, cardType);
				break;
			}
			// A value part overrides the preset amounts, so "shield/7" gives 7 rather than 5.
			if (parts.Length > 1)
			{
				amount = int.Parse(parts[1]);
			}
		}
		else
		{
			// Plain cards need a numeric value part: "C" alone makes parts one element long and
			// indexing parts[1] throws IndexOutOfRangeException, while "C/x" makes int.Parse throw
			// FormatException.
			amount = int.Parse(parts[1]);
			cardText = ScriptLocalization.Get("cardtype." + cardType);
			// The icon's sprite name equals the type letter, looked up in the icon's current
			// collection.
			iconTop.GetComponent<tk2dSprite>().SetSprite(cardType);
			switch (cardType)
			{
			// 2 or less "C1", 3 or 4 "2C", 5 "C3", 6 "C4", 7 and above "C5".
			case "C":
				color = "black";
				if (amount <= 2)
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "C1");
				}
				else if (amount > 2 && amount <= 4)
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "2C");
				}
				else if (amount == 5)
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "C3");
				}
				else if (amount == 6)
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "C4");
				}
				else if (amount >= 7)
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "C5");
				}
				break;
			// 2 or less "S0", then 3 "S4", 4 "S1", 5 "S2", 6 "swordTemp", and 7 and above "S3".
			case "S":
				color = "black";
				if (amount <= 2)
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "S0");
				}
				else if (amount == 3)
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "S4");
				}
				else if (amount == 4)
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "S1");
				}
				else if (amount == 5)
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "S2");
				}
				else if (amount == 6)
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "swordTemp");
				}
				else
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "S3");
				}
				break;
			// 3 or less "D1", 4 to 7 "3D", 8 and above "2D".
			case "D":
				color = "red";
				if (amount <= 3)
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "D1");
				}
				else if (amount > 3 && amount <= 7)
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "3D");
				}
				else
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "2D");
				}
				break;
			case "H":
				if (amount <= 3)
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "H1");
				}
				else if (amount > 3 && amount <= 6)
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "H3");
				}
				else if (amount > 6 && amount <= 8)
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "H2");
				}
				else
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "7H");
				}
				color = "red";
				break;
			// Same amount-to-picture mapping as "tamed"; the monster label replaces the type label
			// set above.
			case "M":
				color = "black";
				if (amount <= 2)
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "M8");
					cardText = ScriptLocalization.Get("monster.flea");
				}
				else if (amount == 3)
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "M1");
					cardText = ScriptLocalization.Get("monster.raven");
				}
				else if (amount == 4)
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "M7");
					cardText = ScriptLocalization.Get("monster.lamb");
				}
				else if (amount == 5)
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "M2");
					cardText = ScriptLocalization.Get("monster.slime");
				}
				else if (amount == 6)
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "M9");
					cardText = ScriptLocalization.Get("monster.goat");
				}
				else if (amount == 7)
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "M3");
					cardText = ScriptLocalization.Get("monster.goblin");
				}
				else if (amount == 8)
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "M5");
					cardText = ScriptLocalization.Get("monster.spider");
				}
				else if (amount == 9)
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "M6");
					cardText = ScriptLocalization.Get("monster.troll");
				}
				else
				{
					cardImg.GetComponent<tk2dSprite>().SetSprite(cardCollection, "M4");
					cardText = ScriptLocalization.Get("monster.souleater");
				}
				break;
			}
		}
		// Runs after the type is resolved, so Trap's chain sits over the final picture.
		if (isTrapped)
		{
			Trap();
		}
		cardTextText.SetText(cardText);
		// numberText is recoloured only when amount is positive, so a zero count keeps the
		// transparency set earlier on special cards.
		if (color == "red")
		{
			Color32 redColor = new Color32(184, 71, 67, byte.MaxValue);
			if (amount > 0)
			{
				numberText.color = redColor;
			}
			cardTextText.color = redColor;
			iconTop.GetComponent<tk2dSprite>().color = redColor;
		}
		else if (color == "purple")
		{
			if (amount > 0)
			{
				numberText.color = specialCardColor;
			}
			cardTextText.color = specialCardColor;
			iconTop.GetComponent<tk2dSprite>().color = specialCardColor;
		}
		else if (color == "black")
		{
			// Black cards show a black number on numberBg with a white label and icon.
			Color32 blackColor = new Color32(0, 0, 0, byte.MaxValue);
			Color32 whiteColor = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			if (amount > 0)
			{
				numberText.color = blackColor;
			}
			cardTextText.color = whiteColor;
			iconTop.GetComponent<tk2dSprite>().color = whiteColor;
		}
		else if (color == "green")
		{
			Color32 greenColor = new Color32(115, 218, 69, byte.MaxValue);
			if (amount > 0)
			{
				numberText.color = greenColor;
			}
		}
		// Baseline for DisplayValues: once amount later drops below it, an "M" card shows the
		// "MDamage" icon.
		maxAmount = amount;
		DisplayValues();
		// The counter child exists only in GameScene. Its x is 3 + round(-2.5 × headhuntAmount),
		// so an amount of 2 gives -5 and x = -2.
		if (cardType == "headhunt" && LoadManager.GetCurrentScene() == "GameScene")
		{
			cardImg.GetComponent<tk2dSprite>().SetSprite(specialCardCollection, cardType);
			// The child keeps Unity's "headcount(Clone)" name, which OnSpawned,
			// UpdateHeadHuntAmount, CoHideCard, FadeOut and MoveCardToLayer search for.
			GameObject headcount = UnityEngine.Object.Instantiate(Resources.Load("headcount")) as GameObject;
			headcount.transform.parent = base.gameObject.transform;
			headcount.transform.localScale = new Vector3(1f, 1f, 1f);
			headcount.transform.localPosition = new Vector3(0f, 32f, 0f);
			float headhuntAmount = GC.headhuntAmount;
			headcount.transform.localPosition = new Vector3(3f + Mathf.Round(-2.5f * headhuntAmount), 32f, 0f);
		}
	}

	/// <summary>
	/// Redraws the number, label and alpha from amount, cardText and color, and can be called again
	/// whenever amount changes.
	/// </summary>
	public void DisplayValues()
	{
		// For example with maxAmount 7 and amount 4 the icon becomes "MDamage"; this method never
		// switches it back.
		if (cardType == "M" && amount < maxAmount)
		{
			iconTop.GetComponent<tk2dSprite>().SetSprite("MDamage");
		}
		if (specialCard)
		{
			// A zero count is hidden by alpha 0 rather than shown as "0", and the old digits stay
			// in the text.
			if (amount == 0)
			{
				numberText.color = new Color32(235, 32, 71, 0);
			}
			else
			{
				numberText.text = amount.ToString();
				numberText.color = specialCardColor;
			}
			cardTextText.SetText(cardText);
			cardTextText.color = specialCardColor;
			iconTop.GetComponent<tk2dSprite>().color = new Color(iconTop.GetComponent<tk2dSprite>().color.r, iconTop.GetComponent<tk2dSprite>().color.g, iconTop.GetComponent<tk2dSprite>().color.b, 1f);
		}
		else
		{
			// Plain cards always show the number, zero included; only red recolours it here, and
			// the black number tint comes from SetupCard.
			numberText.text = amount.ToString();
			if (color == "red")
			{
				numberText.color = new Color32(184, 71, 67, byte.MaxValue);
			}
			cardTextText.SetText(cardText);
			if (color == "red")
			{
				cardTextText.color = new Color32(184, 71, 67, byte.MaxValue);
			}
			else if (color == "green")
			{
				Color32 greenColor = new Color32(115, 218, 69, byte.MaxValue);
				cardTextText.color = greenColor;
			}
			// Forces icon and picture back to full alpha, undoing the 0.3 alpha set by
			// DeactivateCard.
			iconTop.GetComponent<tk2dSprite>().color = new Color(iconTop.GetComponent<tk2dSprite>().color.r, iconTop.GetComponent<tk2dSprite>().color.g, iconTop.GetComponent<tk2dSprite>().color.b, 1f);
			cardImg.GetComponent<tk2dSprite>().color = new Color(cardImg.GetComponent<tk2dSprite>().color.r, cardImg.GetComponent<tk2dSprite>().color.g, cardImg.GetComponent<tk2dSprite>().color.b, 1f);
		}
		// A one-time quest trigger: in GameScene, outside the "custom" and "playtest" modes, a "D"
		// card of at least 20 fires it while the flag is unset. The flag is set and saved before
		// the box is shown, so a D card at 20 fires once and one at 19 never does.
		if (LoadManager.GetCurrentScene() == "GameScene" && ObscuredPrefs.GetString("gameMode") != "custom" && ObscuredPrefs.GetString("gameMode") != "playtest" && cardType == "D" && amount >= 20 && !ObscuredPrefs.GetBool("avatarQuestTopDone1"))
		{
			ObscuredPrefs.SetBool("avatarQuestTopDone1", true);
			ObscuredPrefs.Save();
			GC.DisplayQuestBox(false, true, 1);
		}
	}

	/// <summary>
	/// Moves the counter child to the same x as SetupCard and jumps its "counter" clip to the frame
	/// labelled with the count: 2 gives x = -2 and the label "2". Does nothing when the card has no
	/// counter child.
	/// </summary>
	public void UpdateHeadHuntAmount()
	{
		float headhuntAmount = GC.headhuntAmount;
		if (base.gameObject.transform.Find("headcount(Clone)") != null)
		{
			GameObject headcount = base.gameObject.transform.Find("headcount(Clone)").gameObject;
			headcount.transform.localPosition = new Vector3(3f + Mathf.Round(-2.5f * headhuntAmount), 32f, 0f);
			MovieClip movieClip = headcount.GetComponent<MovieClipBehaviour>().movieClip;
			MovieClip counter = movieClip.getChildByName<MovieClip>("counter");
			counter.gotoAndStop(headhuntAmount.ToString());
		}
	}

	/// <summary>
	/// For example (2, 5) shows "\n2/5", the newline pushing it onto a second line. cardText is
	/// left unchanged, so the next DisplayValues puts the label back.
	/// </summary>
	public void DisplayWeaponCounter(int weaponCounter, int maxWeaponCount)
	{
		string text = "\n" + weaponCounter + "/" + maxWeaponCount;
		cardTextText.SetText(text);
	}

	/// <summary>
	/// The coroutine runs on this component, so it halts if the card's GameObject is disabled
	/// part-way.
	/// </summary>
	public void HideCard()
	{
		StartCoroutine(CoHideCard());
	}

	/// <summary>
	/// A two-phase flip: the card turns to -90 degrees around y so it is edge-on, then, after the
	/// same 0.2 seconds, the face is hidden and the back sprite set while it cannot be seen, and it
	/// turns back to 0.
	/// </summary>
	private IEnumerator CoHideCard()
	{
		float speed = 0.2f;
		iTween.RotateTo(base.gameObject, iTween.Hash("y", -90, "islocal", true, "easeType", "easeInQuad", "time", speed));
		// The raise of 50 is computed from the position at call time; the second phase subtracts
		// 50 from the raised position, returning to the start as long as nothing else moved the
		// card.
		iTween.MoveTo(base.gameObject, iTween.Hash("y", base.gameObject.transform.localPosition.y + 50f, "islocal", true, "easeType", "easeInQuad", "time", speed));
		iTween.ScaleTo(base.gameObject, iTween.Hash("x", 1.15f, "y", 1.15f, "islocal", true, "easeType", "easeInQuad", "time", speed));
		yield return new WaitForSeconds(speed);
		AudioController.Play("cardFlip");
		// The base sprite is left out because it now shows the back.
		tk2dSprite[] sprites = new tk2dSprite[5]
		{
			cardBg.GetComponent<tk2dSprite>(),
			cardImg.GetComponent<tk2dSprite>(),
			numberBg.GetComponent<tk2dSprite>(),
			iconTop.GetComponent<tk2dSprite>(),
			shadow.GetComponent<tk2dSprite>()
		};
		TMP_Text[] texts = new TMP_Text[2] { numberText, cardTextText };
		foreach (tk2dSprite sprite in sprites)
		{
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0f);
		}
		foreach (TMP_Text text in texts)
		{
			text.color = new Color(text.color.r, text.color.g, text.color.b, 0f);
		}
		base.gameObject.GetComponent<tk2dSprite>().SetSprite(cardCollection, "cardBack");
		// Emission is switched off rather than the particle being destroyed.
		if (specialCard && specialParticle)
		{
			ParticleSystem.EmissionModule emission = specialCardParticle.GetComponent<ParticleSystem>().emission;
			emission.enabled = false;
		}
		if (isTrapped)
		{
			tk2dSprite chainSprite = chain.GetComponent<tk2dSprite>();
			chain.GetComponent<tk2dSprite>().color = new Color(chainSprite.color.r, chainSprite.color.g, chainSprite.color.b, 0f);
		}
		if (cardType == "tamed")
		{
			tk2dSprite tamedSprite = tamedIcon.GetComponent<tk2dSprite>();
			tamedIcon.GetComponent<tk2dSprite>().color = new Color(tamedSprite.color.r, tamedSprite.color.g, tamedSprite.color.b, 0f);
		}
		if (cardType == "poisened")
		{
			tk2dSprite poisenedSprite = poisenedIcon.GetComponent<tk2dSprite>();
			poisenedIcon.GetComponent<tk2dSprite>().color = new Color(poisenedSprite.color.r, poisenedSprite.color.g, poisenedSprite.color.b, 0f);
		}
		// The counter is reset to frame "0" so the back shows no count.
		if (base.gameObject.transform.Find("headcount(Clone)") != null)
		{
			MovieClip movieClip = base.gameObject.transform.Find("headcount(Clone)").gameObject.GetComponent<MovieClipBehaviour>().movieClip;
			MovieClip counter = movieClip.getChildByName<MovieClip>("counter");
			counter.gotoAndStop("0");
		}
		iTween.RotateTo(base.gameObject, iTween.Hash("y", 0, "islocal", true, "easeType", "easeOutQuad", "time", speed));
		iTween.MoveTo(base.gameObject, iTween.Hash("y", base.gameObject.transform.localPosition.y - 50f, "islocal", true, "easeType", "easeOutQuad", "time", speed));
		iTween.ScaleTo(base.gameObject, iTween.Hash("x", 1f, "y", 1f, "islocal", true, "easeType", "easeOutQuad", "time", speed));
		yield return new WaitForSeconds(speed);
	}

	/// <summary>
	/// Reverse of HideCard, ending with a slide onto the target's local x and y.
	/// </summary>
	public void FlipVisible(GameObject target)
	{
		StartCoroutine(CoFlipVisible(target));
	}

	/// <summary>
	/// Same edge-on swap as CoHideCard, with a smaller lift scale of 1.05.
	/// </summary>
	private IEnumerator CoFlipVisible(GameObject target)
	{
		float speed = 0.2f;
		iTween.RotateTo(base.gameObject, iTween.Hash("y", -90, "islocal", true, "easeType", "easeInQuad", "time", speed));
		iTween.MoveTo(base.gameObject, iTween.Hash("y", base.gameObject.transform.localPosition.y + 50f, "islocal", true, "easeType", "easeInQuad", "time", speed));
		iTween.ScaleTo(base.gameObject, iTween.Hash("x", 1.05f, "y", 1.05f, "islocal", true, "easeType", "easeInQuad", "time", speed));
		yield return new WaitForSeconds(speed);
		AudioController.Play("cardFlip");
		// shadow is not in this list and keeps whatever alpha it had.
		tk2dSprite[] sprites = new tk2dSprite[4]
		{
			cardBg.GetComponent<tk2dSprite>(),
			cardImg.GetComponent<tk2dSprite>(),
			numberBg.GetComponent<tk2dSprite>(),
			iconTop.GetComponent<tk2dSprite>()
		};
		TMP_Text[] texts = new TMP_Text[2] { numberText, cardTextText };
		foreach (tk2dSprite sprite in sprites)
		{
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1f);
		}
		foreach (TMP_Text text in texts)
		{
			text.color = new Color(text.color.r, text.color.g, text.color.b, 1f);
		}
		if (isTrapped)
		{
			tk2dSprite chainSprite = chain.GetComponent<tk2dSprite>();
			chain.GetComponent<tk2dSprite>().color = new Color(chainSprite.color.r, chainSprite.color.g, chainSprite.color.b, 1f);
		}
		if (cardType == "tamed")
		{
			tk2dSprite tamedSprite = tamedIcon.GetComponent<tk2dSprite>();
			tamedIcon.GetComponent<tk2dSprite>().color = new Color(tamedSprite.color.r, tamedSprite.color.g, tamedSprite.color.b, 1f);
		}
		if (cardType == "poisened")
		{
			tk2dSprite poisenedSprite = poisenedIcon.GetComponent<tk2dSprite>();
			poisenedIcon.GetComponent<tk2dSprite>().color = new Color(poisenedSprite.color.r, poisenedSprite.color.g, poisenedSprite.color.b, 1f);
		}
		// A special card with no count keeps its number and numberBg hidden after the reveal.
		if (specialCard && amount == 0)
		{
			numberText.color = new Color(1f, 1f, 1f, 0f);
			numberBg.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);
		}
		if (cardType == "headhunt")
		{
			UpdateHeadHuntAmount();
		}
		// The face sprite is set while the card is edge-on.
		base.gameObject.GetComponent<tk2dSprite>().SetSprite(cardCollection, "cardBase");
		iTween.RotateTo(base.gameObject, iTween.Hash("y", 0, "islocal", true, "easeType", "easeOutQuad", "time", speed));
		iTween.ScaleTo(base.gameObject, iTween.Hash("x", 1f, "y", 1f, "z", 1f, "islocal", true, "easeType", "easeOutQuad", "time", speed));
		iTween.MoveTo(base.gameObject, iTween.Hash("y", base.gameObject.transform.localPosition.y - 50f, "islocal", true, "easeType", "easeOutQuad", "time", speed));
		// The extra 0.05 seconds let the lowering tween finish before the slide. The target's
		// localPosition values are copied as they are, so they only line up when target shares
		// this card's parent space; z is kept.
		yield return new WaitForSeconds(speed + 0.05f);
		iTween.MoveTo(base.gameObject, iTween.Hash("x", target.transform.localPosition.x, "y", target.transform.localPosition.y, "z", base.gameObject.transform.localPosition.z, "islocal", true, "easeType", "easeOutQuad", "time", 0.2f));
	}

	/// <summary>
	/// Instant version of the back side with no rotation, sound or overlay handling.
	/// </summary>
	public void DisplayBack()
	{
		tk2dSprite[] sprites = new tk2dSprite[5]
		{
			cardBg.GetComponent<tk2dSprite>(),
			cardImg.GetComponent<tk2dSprite>(),
			numberBg.GetComponent<tk2dSprite>(),
			iconTop.GetComponent<tk2dSprite>(),
			shadow.GetComponent<tk2dSprite>()
		};
		TMP_Text[] texts = new TMP_Text[2] { numberText, cardTextText };
		foreach (tk2dSprite sprite in sprites)
		{
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0f);
		}
		foreach (TMP_Text text in texts)
		{
			text.color = new Color(text.color.r, text.color.g, text.color.b, 0f);
		}
		base.gameObject.GetComponent<tk2dSprite>().SetSprite(cardCollection, "cardBack");
	}

	public void ShowCard()
	{
		// Tints only the base sprite, at full alpha; the other elements keep their colours.
		base.gameObject.GetComponent<tk2dSprite>().color = new Color32(248, 246, 235, byte.MaxValue);
	}

	/// <summary>
	/// The shadow moves by (+50, -50) from wherever it currently is, while the card grows to 1.1,
	/// so the card looks lifted.
	/// </summary>
	public void EnableShadow()
	{
		shadow.SetActive(true);
		tk2dSprite shadowSprite = shadow.GetComponent<tk2dSprite>();
		HOTween.To(shadowSprite, 0.3f, new TweenParms().Prop("color", new Color(shadowSprite.color.r, shadowSprite.color.g, shadowSprite.color.b, 1f)).Ease(EaseType.EaseOutQuad));
		iTween.MoveTo(shadow, iTween.Hash("y", shadow.transform.localPosition.y - 50f, "x", shadow.transform.localPosition.x + 50f, "islocal", true, "easeType", iTween.EaseType.easeOutQuad, "time", 0.3f));
		iTween.ScaleTo(base.gameObject, iTween.Hash("x", 1.1f, "y", 1.1f, "z", 1.1f, "islocal", true, "easeType", "easeOutQuad", "time", 0.2f));
	}

	public void DisableShadow()
	{
		tk2dSprite shadowSprite = shadow.GetComponent<tk2dSprite>();
		HOTween.To(shadowSprite, 0.2f, new TweenParms().Prop("color", new Color(shadowSprite.color.r, shadowSprite.color.g, shadowSprite.color.b, 0f)).Ease(EaseType.EaseInQuad));
		// Cancels a running EnableShadow move so it cannot fight the return move to local (0, 0).
		iTween.Stop(shadow);
		iTween.MoveTo(shadow, iTween.Hash("y", 0, "x", 0, "islocal", true, "easeType", iTween.EaseType.easeOutQuad, "time", 0.2f));
		iTween.ScaleTo(base.gameObject, iTween.Hash("x", 1f, "y", 1f, "z", 1f, "islocal", true, "easeType", "easeInQuad", "time", 0.2f));
		// Deactivation waits 0.2 seconds, the same length as the fade, so the fade finishes first.
		StartCoroutine(CoDisableShadow());
	}

	private IEnumerator CoDisableShadow()
	{
		yield return new WaitForSeconds(0.2f);
		shadow.SetActive(false);
	}

	/// <summary>
	/// Fades every element over 0.3 seconds; with dead true the card also floats up 40 over a
	/// second and tilts around z over five seconds.
	/// </summary>
	public void FadeOut(bool dead)
	{
		if (specialCard && specialParticle)
		{
			// The particle is destroyed at once instead of fading.
			UnityEngine.Object.Destroy(specialCardParticle);
		}
		if (base.gameObject.transform.Find("headcount(Clone)") != null)
		{
			MovieClip movieClip = base.gameObject.transform.Find("headcount(Clone)").gameObject.GetComponent<MovieClipBehaviour>().movieClip;
			MovieClip counter = movieClip.getChildByName<MovieClip>("counter");
			counter.gotoAndStop("0");
		}
		if (isTrapped)
		{
			tk2dSprite chainSprite = chain.GetComponent<tk2dSprite>();
			HOTween.To(chainSprite, 0.3f, new TweenParms().Prop("color", new Color(chainSprite.color.r, chainSprite.color.g, chainSprite.color.b, 0f)));
		}
		if (cardType == "tamed")
		{
			tk2dSprite tamedSprite = tamedIcon.GetComponent<tk2dSprite>();
			HOTween.To(tamedSprite, 0.3f, new TweenParms().Prop("color", new Color(tamedSprite.color.r, tamedSprite.color.g, tamedSprite.color.b, 0f)));
		}
		if (cardType == "poisened")
		{
			tk2dSprite poisenedSprite = poisenedIcon.GetComponent<tk2dSprite>();
			HOTween.To(poisenedSprite, 0.3f, new TweenParms().Prop("color", new Color(poisenedSprite.color.r, poisenedSprite.color.g, poisenedSprite.color.b, 0f)));
		}
		if (dead)
		{
			iTween.MoveTo(base.gameObject, iTween.Hash("y", base.gameObject.transform.localPosition.y + 40f, "islocal", true, "time", 1f));
			iTween.RotateTo(base.gameObject, iTween.Hash("z", UnityEngine.Random.Range(15, -15), "islocal", true, "time", 5f));
		}
		tk2dSprite[] sprites = new tk2dSprite[6]
		{
			base.gameObject.GetComponent<tk2dSprite>(),
			cardBg.GetComponent<tk2dSprite>(),
			cardImg.GetComponent<tk2dSprite>(),
			numberBg.GetComponent<tk2dSprite>(),
			iconTop.GetComponent<tk2dSprite>(),
			shadow.GetComponent<tk2dSprite>()
		};
		TMP_Text[] texts = new TMP_Text[2] { numberText, cardTextText };
		foreach (tk2dSprite sprite in sprites)
		{
			HOTween.To(sprite, 0.3f, new TweenParms().Prop("color", new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0f)));
		}
		foreach (TMP_Text text in texts)
		{
			HOTween.To(text, 0.3f, new TweenParms().Prop("color", new Color(text.color.r, text.color.g, text.color.b, 0f)));
		}
	}

	/// <summary>
	/// With amount 0 the number and numberBg are left out, so a zero count stays hidden. The shadow
	/// is not faded in.
	/// </summary>
	public void FadeIn()
	{
		tk2dSprite[] sprites;
		TMP_Text[] texts;
		if (amount > 0)
		{
			sprites = new tk2dSprite[5]
			{
				base.gameObject.GetComponent<tk2dSprite>(),
				cardBg.GetComponent<tk2dSprite>(),
				cardImg.GetComponent<tk2dSprite>(),
				numberBg.GetComponent<tk2dSprite>(),
				iconTop.GetComponent<tk2dSprite>()
			};
			texts = new TMP_Text[2] { numberText, cardTextText };
		}
		else
		{
			sprites = new tk2dSprite[4]
			{
				base.gameObject.GetComponent<tk2dSprite>(),
				cardBg.GetComponent<tk2dSprite>(),
				cardImg.GetComponent<tk2dSprite>(),
				iconTop.GetComponent<tk2dSprite>()
			};
			texts = new TMP_Text[1] { cardTextText };
		}
		if (isTrapped)
		{
			tk2dSprite chainSprite = chain.GetComponent<tk2dSprite>();
			HOTween.To(chainSprite, 0.3f, new TweenParms().Prop("color", new Color(chainSprite.color.r, chainSprite.color.g, chainSprite.color.b, 1f)));
		}
		if (cardType == "tamed")
		{
			tk2dSprite tamedSprite = tamedIcon.GetComponent<tk2dSprite>();
			HOTween.To(tamedSprite, 0.3f, new TweenParms().Prop("color", new Color(tamedSprite.color.r, tamedSprite.color.g, tamedSprite.color.b, 1f)));
		}
		if (cardType == "poisened")
		{
			tk2dSprite poisenedSprite = poisenedIcon.GetComponent<tk2dSprite>();
			HOTween.To(poisenedSprite, 0.3f, new TweenParms().Prop("color", new Color(poisenedSprite.color.r, poisenedSprite.color.g, poisenedSprite.color.b, 1f)));
		}
		foreach (tk2dSprite sprite in sprites)
		{
			HOTween.To(sprite, 0.3f, new TweenParms().Prop("color", new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1f)));
		}
		foreach (TMP_Text text in texts)
		{
			HOTween.To(text, 0.3f, new TweenParms().Prop("color", new Color(text.color.r, text.color.g, text.color.b, 1f)));
		}
	}

	/// <summary>
	/// Instant version of FadeOut without the particle, counter or death motion.
	/// </summary>
	public void MakeCardTransparent()
	{
		tk2dSprite[] sprites = new tk2dSprite[6]
		{
			base.gameObject.GetComponent<tk2dSprite>(),
			cardBg.GetComponent<tk2dSprite>(),
			cardImg.GetComponent<tk2dSprite>(),
			numberBg.GetComponent<tk2dSprite>(),
			iconTop.GetComponent<tk2dSprite>(),
			shadow.GetComponent<tk2dSprite>()
		};
		TMP_Text[] texts = new TMP_Text[2] { numberText, cardTextText };
		if (isTrapped)
		{
			tk2dSprite chainSprite = chain.GetComponent<tk2dSprite>();
			chainSprite.color = new Color(chainSprite.color.r, chainSprite.color.g, chainSprite.color.b, 0f);
		}
		if (cardType == "tamed")
		{
			tk2dSprite tamedSprite = tamedIcon.GetComponent<tk2dSprite>();
			tamedSprite.color = new Color(tamedSprite.color.r, tamedSprite.color.g, tamedSprite.color.b, 0f);
		}
		if (cardType == "poisened")
		{
			tk2dSprite poisenedSprite = poisenedIcon.GetComponent<tk2dSprite>();
			poisenedSprite.color = new Color(poisenedSprite.color.r, poisenedSprite.color.g, poisenedSprite.color.b, 0f);
		}
		foreach (tk2dSprite sprite in sprites)
		{
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0f);
		}
		foreach (TMP_Text text in texts)
		{
			text.color = new Color(text.color.r, text.color.g, text.color.b, 0f);
		}
	}

	public void Hit()
	{
		StartCoroutine(CoHit());
	}

	/// <summary>
	/// The coroutine yields one frame after starting the one-second punch and does not wait for it
	/// to end.
	/// </summary>
	private IEnumerator CoHit()
	{
		iTween.PunchScale(base.gameObject, iTween.Hash("x", -0.4f, "y", -0.4f, "z", -0.4f, "time", 1f));
		yield return null;
	}

	/// <summary>
	/// Dims only the picture, icon, labels and active overlays to alpha 0.3 over 0.3 seconds; the
	/// base and background stay opaque. ActivateCard tweens the same elements back to 1.
	/// </summary>
	public void DeactivateCard()
	{
		tk2dSprite[] icons = new tk2dSprite[2]
		{
			cardImg.GetComponent<tk2dSprite>(),
			iconTop.GetComponent<tk2dSprite>()
		};
		TMP_Text[] texts = new TMP_Text[2] { numberText, cardTextText };
		if (isTrapped)
		{
			tk2dSprite chainSprite = chain.GetComponent<tk2dSprite>();
			HOTween.To(chainSprite, 0.3f, new TweenParms().Prop("color", new Color(chainSprite.color.r, chainSprite.color.g, chainSprite.color.b, 0.3f)));
		}
		if (cardType == "tamed")
		{
			tk2dSprite tamedSprite = tamedIcon.GetComponent<tk2dSprite>();
			HOTween.To(tamedSprite, 0.3f, new TweenParms().Prop("color", new Color(tamedSprite.color.r, tamedSprite.color.g, tamedSprite.color.b, 0.3f)));
		}
		if (cardType == "poisened")
		{
			tk2dSprite poisenedSprite = poisenedIcon.GetComponent<tk2dSprite>();
			HOTween.To(poisenedSprite, 0.3f, new TweenParms().Prop("color", new Color(poisenedSprite.color.r, poisenedSprite.color.g, poisenedSprite.color.b, 0.3f)));
		}
		foreach (tk2dSprite sprite in icons)
		{
			HOTween.To(sprite, 0.3f, new TweenParms().Prop("color", new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0.3f)));
		}
		foreach (TMP_Text text in texts)
		{
			HOTween.To(text, 0.3f, new TweenParms().Prop("color", new Color(text.color.r, text.color.g, text.color.b, 0.3f)));
		}
	}

	public void ActivateCard()
	{
		tk2dSprite[] icons = new tk2dSprite[2]
		{
			cardImg.GetComponent<tk2dSprite>(),
			iconTop.GetComponent<tk2dSprite>()
		};
		TMP_Text[] texts = new TMP_Text[2] { numberText, cardTextText };
		if (isTrapped)
		{
			tk2dSprite chainSprite = chain.GetComponent<tk2dSprite>();
			HOTween.To(chainSprite, 0.3f, new TweenParms().Prop("color", new Color(chainSprite.color.r, chainSprite.color.g, chainSprite.color.b, 1f)));
		}
		if (cardType == "tamed")
		{
			tk2dSprite tamedSprite = tamedIcon.GetComponent<tk2dSprite>();
			HOTween.To(tamedSprite, 0.3f, new TweenParms().Prop("color", new Color(tamedSprite.color.r, tamedSprite.color.g, tamedSprite.color.b, 1f)));
		}
		if (cardType == "poisened")
		{
			tk2dSprite poisenedSprite = poisenedIcon.GetComponent<tk2dSprite>();
			HOTween.To(poisenedSprite, 0.3f, new TweenParms().Prop("color", new Color(poisenedSprite.color.r, poisenedSprite.color.g, poisenedSprite.color.b, 1f)));
		}
		foreach (tk2dSprite sprite in icons)
		{
			HOTween.To(sprite, 0.3f, new TweenParms().Prop("color", new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1f)));
		}
		foreach (TMP_Text text in texts)
		{
			HOTween.To(text, 0.3f, new TweenParms().Prop("color", new Color(text.color.r, text.color.g, text.color.b, 1f)));
		}
	}

	/// <summary>
	/// Stacks the card's parts from one base order. With layer 10: shadow 9, base 10, background
	/// 11, picture 12, poisened overlay and counter 13, numberBg and icon 14, number and chain 15,
	/// label and particle 16, tamed overlay 17.
	/// </summary>
	public void MoveCardToLayer(int layer)
	{
		base.gameObject.GetComponent<tk2dSprite>().SortingOrder = layer;
		cardBg.GetComponent<tk2dSprite>().SortingOrder = layer + 1;
		cardImg.GetComponent<tk2dSprite>().SortingOrder = layer + 2;
		numberBg.GetComponent<tk2dSprite>().SortingOrder = layer + 4;
		numberText.GetComponent<MeshRenderer>().sortingOrder = layer + 5;
		cardTextText.GetComponent<MeshRenderer>().sortingOrder = layer + 6;
		iconTop.GetComponent<tk2dSprite>().SortingOrder = layer + 4;
		shadow.GetComponent<tk2dSprite>().SortingOrder = layer - 1;
		if (specialCard && specialParticle)
		{
			specialCardParticle.GetComponent<SortingLayerExposed>().order = layer + 6;
			specialCardParticle.GetComponent<SortingLayerExposed>().UpdateOrder();
		}
		if (isTrapped)
		{
			chain.GetComponent<tk2dSprite>().SortingOrder = layer + 5;
		}
		if (cardType == "tamed")
		{
			tamedIcon.GetComponent<tk2dSprite>().SortingOrder = layer + 7;
		}
		if (cardType == "poisened")
		{
			poisenedIcon.GetComponent<tk2dSprite>().SortingOrder = layer + 3;
		}
		if (base.gameObject.transform.Find("headcount(Clone)") != null)
		{
			base.gameObject.transform.Find("headcount(Clone)").gameObject.GetComponent<SortingLayerExposed>().order = layer + 3;
			base.gameObject.transform.Find("headcount(Clone)").gameObject.GetComponent<SortingLayerExposed>().UpdateOrder();
		}
	}

	/// <summary>
	/// "left" picks the left-hand sprites; any other string picks the right-hand ones.
	/// </summary>
	public void DisplayEquip(string hand)
	{
		StartCoroutine(CoDisplayEquip(hand));
	}

	private IEnumerator CoDisplayEquip(string hand)
	{
		// orgY is captured before the icon is raised, and every later position is relative to it.
		float orgY = iconTop.transform.localPosition.y;
		tk2dSprite sprite = iconTop.GetComponent<tk2dSprite>();
		HOTween.To(sprite, 0.1f, new TweenParms().Prop("color", new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0f)));
		// The icon jumps 25 up while it fades out, then bounces back down once the new sprite is
		// set.
		iconTop.transform.localPosition = new Vector3(iconTop.transform.localPosition.x, iconTop.transform.localPosition.y + 25f, iconTop.transform.localPosition.z);
		yield return new WaitForSeconds(0.12f);
		if (hand == "left")
		{
			iconTop.GetComponent<tk2dSprite>().SetSprite(cardCollection, "equip");
		}
		else
		{
			iconTop.GetComponent<tk2dSprite>().SetSprite(cardCollection, "equipRight");
		}
		// On "H" and "D" cards the icon stays at alpha 0 from the fade-out, although the sprite
		// swap and moves still run.
		if (cardType != "H" && cardType != "D")
		{
			HOTween.To(sprite, 0.4f, new TweenParms().Prop("color", new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1f)));
		}
		iTween.MoveTo(iconTop, iTween.Hash("position", new Vector3(iconTop.transform.localPosition.x, orgY, iconTop.transform.localPosition.z), "islocal", true, "easeType", "easeOutBounce", "time", 0.4f));
		// 0.6 seconds covers the 0.4 second bounce plus a pause; the closed sprite then settles 13
		// above orgY, which becomes the next call's orgY until OnSpawned resets the icon.
		yield return new WaitForSeconds(0.6f);
		if (hand == "left")
		{
			iconTop.GetComponent<tk2dSprite>().SetSprite(cardCollection, "equipClosed");
		}
		else
		{
			iconTop.GetComponent<tk2dSprite>().SetSprite(cardCollection, "equipRightClosed");
		}
		iTween.MoveTo(iconTop, iTween.Hash("position", new Vector3(iconTop.transform.localPosition.x, orgY + 13f, iconTop.transform.localPosition.z), "islocal", true, "easeType", "easeOutBounce", "time", 0.3f));
	}

	/// <summary>
	/// Sets isTrapped so later fades, dimming and sorting include the chain; the chain grows from
	/// scale 0 with a bounce over a second and fades in over 0.4 seconds.
	/// </summary>
	public void Trap()
	{
		chain.SetActive(true);
		isTrapped = true;
		chain.transform.localScale = new Vector3(0f, 0f, 0f);
		tk2dSprite chainSprite = chain.GetComponent<tk2dSprite>();
		HOTween.To(chainSprite, 0.4f, new TweenParms().Prop("color", new Color(chainSprite.color.r, chainSprite.color.g, chainSprite.color.b, 1f)));
		iTween.ScaleTo(chain, iTween.Hash("x", 1f, "y", 1f, "z", 1f, "islocal", true, "easeType", "easeOutBounce", "time", 1f));
	}
}
