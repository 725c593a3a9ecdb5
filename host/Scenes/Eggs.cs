// Builders of the egg scenes: the farm with its nests (EggsFarm), the egg opening (NewEgg), the dino
// collection (Dinoteca) and the picture book (Book, 4 pages of 2 pictures: the pictures NewEgg gives).
using System.Collections.Generic;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Four nests, each with a lock, an egg clock carrying its time label, an open-now and a buy
	/// button, plus a confirmation pop-up and a shortage pop-up; prices are 20 to unlock a nest, 10
	/// to open an egg and 5 to buy one.
	/// </summary>
	[Scene("EggsFarm")]
	static void EggsFarm()
	{
		EggsFarmController farm = Obj("EggsFarm").AddComponent<EggsFarmController>();
		farm.gameObject.AddComponent<GoBackOnEscape>();
		farm.totalTotensToUnlockNest = 20;
		farm.totalTotensToOpenEgg = 10;
		farm.totalTotensToBuyEgg = 5;
		farm.textUnlockNest = "Desbloquear o ninho?";
		farm.textOpenEgg = "Abrir o ovo agora?";
		farm.textBuyEgg = "Comprar um ovo?";
		farm.totalTotensScene = Label("Totens", farm.gameObject);
		for (int i = 0; i < 4; i++)
		{
			// Nest i sits at x = 5i, so Nest3 is at 15.
			MailBoxBehaviour nest = Obj("Nest" + i, new Vector3(i * 5, 0, 0), farm.gameObject).AddComponent<MailBoxBehaviour>();
			// Each message is the handler name sent up to the farm; the lock, open-now and buy
			// buttons carry labels, the egg button does not.
			nest.lockIcon = EggsButton<ButtonSendMessage>("Lock" + i, nest.gameObject, "OpenPopUpUnlockNest", "Desbloquear");
			nest.clock = EggsButton<ButtonSendMessage>("Egg" + i, nest.gameObject, "OpenEgg");
			nest.timeToOpenText = Label("Time" + i, nest.clock);
			nest.buttonOpenNow = EggsButton<ButtonSendMessage>("OpenNow" + i, nest.gameObject, "OpenPopUpOpenEgg", "Abrir já");
			nest.buttonBuy = EggsButton<ButtonSendMessage>("Buy" + i, nest.gameObject, "OpenPopUpBuyEgg", "Comprar ovo");
		}
		// One confirmation pop-up serves the farm: it holds the totals, the price and a
		// description label, with Accept and Cancel buttons.
		farm.popUpUnlockNest = Obj("PopUp", farm.gameObject);
		farm.totalTotens = Label("PopUpTotens", farm.popUpUnlockNest);
		farm.totalTotensToUnlockText = Label("PopUpPrice", farm.popUpUnlockNest);
		farm.descPopUp = Label("PopUpText", farm.popUpUnlockNest);
		EggsButton<ButtonSendMessage>("Accept", farm.popUpUnlockNest, "AcceptPopUp", "Sim");
		EggsButton<ButtonSendMessage>("Cancel", farm.popUpUnlockNest, "ClosePopUP", "Não");
		farm.popUpBuyTotens = Obj("PopUpBuyTotens", farm.gameObject);
		// The shortage pop-up holds one message per action, stored as objects rather than labels.
		farm.textNest = Label("ShortNest", farm.popUpBuyTotens, "Faltam ídolos para o ninho").gameObject;
		farm.textEgg = Label("ShortEgg", farm.popUpBuyTotens, "Faltam ídolos para o ovo").gameObject;
		farm.textOpenNow = Label("ShortOpenNow", farm.popUpBuyTotens, "Faltam ídolos para abrir já").gameObject;
		EggsButton<ButtonSendMessage>("Close", farm.popUpBuyTotens, "ClosePopUP", "Fechar");
	}

	[Scene("NewEgg")]
	static void NewEgg()
	{
		// Probabilities and ranges for the prizes; each range is a Vector2 pair, such as 500 and
		// 1000 for big gold.
		GiftScene gift = Obj("GiftScene").AddComponent<GiftScene>();
		gift.dinoProb = 0.3f;
		gift.thunderProb = 0.2f;
		gift.bigGoldProb = 0.05f;
		gift.mediumGoldProb = 0.2f;
		gift.smallGoldProb = 0.5f;
		gift.idolProb = 0.5f;
		gift.rangeBigGold = new Vector2(500, 1000);
		gift.rangeMediumGold = new Vector2(100, 300);
		gift.rangeSmallGold = new Vector2(20, 60);
		gift.rangeIdol = new Vector2(1, 4);
		gift.goldText = "moedas";
		gift.idolText = "ídolos";
		gift.thunderText = "raio";
		// Eight pictures labelled 1 to 8, the same labels Book gives its Picture0 to Picture7.
		gift.picText = new string[8];
		gift.picturesBook = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			gift.picText[i] = "Figurinha " + (i + 1);
			// Each prize picture starts inactive, so show does not list it until something
			// activates it.
			gift.picturesBook[i] = Hidden("Picture" + i, gift.gameObject);
		}
		gift.specialDinoID = 5;
		// The prize objects start inactive as well.
		gift.bigGold = Hidden("BigGold", gift.gameObject);
		gift.mediumGold = Hidden("MediumGold", gift.gameObject);
		gift.smallGold = Hidden("SmallGold", gift.gameObject);
		gift.idol = Hidden("Idol", gift.gameObject);
		gift.thunder = Hidden("Thunder", gift.gameObject);
		gift.texto = Label("Prize", gift.gameObject);
		// With a MeshRenderer, show prints the prize text only while that renderer is enabled.
		gift.texto.gameObject.AddComponent<MeshRenderer>();
		gift.soundFX = gift.gameObject.AddComponent<AudioSource>();
		gift.eggTop = Obj("EggTop", gift.gameObject);
		gift.eggBottom = Obj("EggBottom", gift.gameObject);
		// The chained assignment gives top and bottom one shared material, also stored as the
		// normal egg material.
		gift.eggTop.AddComponent<MeshRenderer>().material = gift.eggBottom.AddComponent<MeshRenderer>().material = gift.eggNormal = new Material("EggNormal");
		gift.eggGold = new Material("EggGold");
		gift.timeToWait = 6;
		gift.touch = Obj("TouchToContinue", gift.gameObject);
		// Tapping TouchToContinue loads EggsFarm.
		gift.touch.AddComponent<TapGesture>();
		gift.touch.AddComponent<LoadSceneButton>().loadSceneName = "EggsFarm";
		// SpeedUp hangs under SpeedUpArea, takes taps and is given the continue object.
		gift.touchTimeScale = Obj("SpeedUp", Obj("SpeedUpArea", gift.gameObject)).AddComponent<TimeScaleTouch>();
		gift.touchTimeScale.gameObject.AddComponent<TapGesture>();
		gift.touchTimeScale.touchToContinue = gift.touch;
	}

	[Scene("Dinoteca")]
	static void Dinoteca()
	{
		// Six dinos; only index 5, the last, is marked exclusive.
		string[] names = { "Tiranossauro", "Triceratops", "Estegossauro", "Velociraptor", "Pterodáctilo", "Braquiossauro" };
		DinotecaController dinoteca = Obj("Dinoteca").AddComponent<DinotecaController>();
		dinoteca.gameObject.AddComponent<GoBackOnEscape>();
		dinoteca.leftHud = Obj("LeftHud", dinoteca.gameObject);
		dinoteca.rightHud = Obj("RightHud", dinoteca.gameObject);
		dinoteca.dinos = new DinotecaController.DinoInfo[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			// Each dino gets its own image texture named after it and a new texture named Bg.
			dinoteca.dinos[i] = new DinotecaController.DinoInfo { nameDino = names[i], imageDino = new Texture(names[i]), bgDino = new Texture("Bg"), exclusive = i == 5 };
		}
		// The card is built once, registered through Engine.Prefab and handed to the controller as
		// its prefab, with name, shadow, banners, image and background.
		DinoBehaviour card = Engine.Prefab(Obj("Card")).AddComponent<DinoBehaviour>();
		card.nameDinoColor1 = Label("Name", card.gameObject);
		card.nameDinoColor2 = Label("NameShadow", card.gameObject);
		card.exclusiveBanner = Label("Exclusive", card.gameObject, "Exclusivo").gameObject;
		card.formBanner = Label("FormBanner", card.gameObject, "Responda a pesquisa").gameObject;
		card.imageDinoToShow = Obj("Image", card.gameObject).AddComponent<MeshRenderer>();
		card.imagebgDino = Obj("Background", card.gameObject).AddComponent<MeshRenderer>();
		dinoteca.dinoPrefab = card;
		SliderDinoBehaviour slider = Obj("DinoSlider").AddComponent<SliderDinoBehaviour>();
		slider.gameObject.AddComponent<SimpleTapGesture>();
		slider.distanceObjects = 20;
		slider.dumpSlider = 5;
		slider.minSlid = 50;
		// One transform serves as both the moving row and the start position.
		slider.moveObjectSlider = slider.startPosition = Obj("Row").transform;
		// Previous and Next send GoLeft and GoRight.
		slider.previousArrow = EggsButton<ButtonSendMessage>("Previous", slider.gameObject, "GoLeft");
		slider.nextArrow = EggsButton<ButtonSendMessage>("Next", slider.gameObject, "GoRight");
		slider.textCurrentDino = Label("DinoCount", slider.gameObject);
	}

	/// <summary>
	/// Four pages of two pictures each, page p holding pictures 2p and 2p+1; Next and Previous send
	/// NextPage and PreviousPage, and a slider takes taps.
	/// </summary>
	[Scene("Book")]
	static void Book()
	{
		BookManager book = Obj("Book").AddComponent<BookManager>();
		book.gameObject.AddComponent<GoBackOnEscape>();
		book.parentPages = Obj("Pages", book.gameObject);
		// Page distance and scroll distance are both 20.
		book.distancePages = book.scrollDistance = 20;
		book.dumbChangePages = 5;
		book.numberPagesText = Label("PageCount", book.gameObject);
		book.buttonNext = EggsButton<ButtonSendMessage>("Next", book.gameObject, "NextPage");
		book.buttonPrevious = EggsButton<ButtonSendMessage>("Previous", book.gameObject, "PreviousPage");
		book.pages = new PageBookBehaviour[4];
		book.pictures = new List<GameObject>();
		// Both shaders are shared by all four pages.
		Shader rgb = new Shader("RGB"), bw = new Shader("BW");
		for (int p = 0; p < 4; p++)
		{
			PageBookBehaviour page = book.pages[p] = Obj("Page" + (p + 1), book.parentPages).AddComponent<PageBookBehaviour>();
			page.rgbShader = rgb;
			page.bWShader = bw;
			page.bgPageRGB = Obj("PageBg" + (p + 1), page.gameObject);
			page.bgPageRGB.AddComponent<MeshRenderer>().sharedMaterial = new Material("Page" + (p + 1));
			// The locked and unlocked markers share a name, so Find returns whichever of them
			// comes first among the active ones.
			page.lockedSkate = Label("Skate" + (p + 1), page.gameObject, "bloqueado").gameObject;
			page.unlockedSkate = Label("Skate" + (p + 1), page.gameObject, "liberado").gameObject;
			page.pictures = new List<GameObject>();
			page.bgPictures = new List<GameObject>();
			// For p = 2 this adds Picture4 and Picture5, labelled 5 and 6.
			for (int k = p * 2; k < p * 2 + 2; k++)
			{
				page.pictures.Add(Label("Picture" + k, page.gameObject, "Figurinha " + (k + 1)).gameObject);
				page.bgPictures.Add(Obj("PictureBg" + k, page.gameObject));
			}
			// The book's list gathers all eight in page order, so index k holds Picture k.
			book.pictures.AddRange(page.pictures);
		}
		SliderBookBehaviour slider = Obj("BookSlider", book.gameObject).AddComponent<SliderBookBehaviour>();
		slider.gameObject.AddComponent<SimpleTapGesture>();
		slider.minSlid = 50;
	}

	/// <summary>
	/// Created under the parent and then deactivated, so Find and show skip it until it is
	/// activated.
	/// </summary>
	static GameObject Hidden(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		go.SetActive(false);
		return go;
	}

	// A tap button, with its label if given, that sends its message up to the script that handles it (a nest
	// sets its id as the parameter).
	static GameObject EggsButton<T>(string name, GameObject parent, string message, string text = null) where T : ButtonSendMessage
	{
		// With a label the button's text appears in show; without one it is a plain object.
		GameObject go = text == null ? Obj(name, parent) : Label(name, parent, text).gameObject;
		// The TapGesture is what lets the tap command reach the button.
		go.AddComponent<TapGesture>();
		T b = go.AddComponent<T>();
		b.buttonMesh = go.AddComponent<MeshRenderer>();
		b.buttonUp = new Texture("Up");
		b.buttonDown = new Texture("Down");
		b.messageToSend = message;
		return go;
	}
}
