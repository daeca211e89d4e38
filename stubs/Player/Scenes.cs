// Stand-in for the scene and prefab files of Unity's editor: the three scenes built in code, with the objects the
// scripts look up by name, the public fields they read, and the components they use. Art is blank; clips are named placeholders.
using System.Collections.Generic;
using Definitions;
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        // Each scene is a method that Engine.LoadLevel runs after removing the old root objects;
        // Unity's Application has no such table and loads scenes saved from the editor instead.
        Application.scenes["Home"] = Home;
        Application.scenes["LevelSelection"] = LevelSelection;
        Application.scenes["Level"] = Level;
    }

    static GameObject Node(string name, GameObject parent, float x, float y, float z = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static GameObject Img(string name, GameObject parent, float x, float y, bool shown = true, float z = -1)
    {
        GameObject go = Node(name, parent, x, y, z);
        go.AddComponent<MeshRenderer>().enabled = shown;
        return go;
    }

    static GameObject Text(string name, GameObject parent, float x, float y, string text = "")
    {
        GameObject go = Img(name, parent, x, y);
        go.AddComponent<TextMesh>().text = text;
        return go;
    }

    static GameObject Button(string name, GameObject parent, float x, float y, float width, float height)
    {
        GameObject go = Img(name, parent, x, y, true, 0);
        go.AddComponent<BoxCollider>().size = new Vector3(width, height, 1);
        return go;
    }

    static GameObject Anim(string name, GameObject parent, float x, float y, int columns, int rows)
    {
        GameObject go = Img(name, parent, x, y);
        Sprite sprite = go.AddComponent<Sprite>();
        sprite.columns = columns;
        sprite.rows = rows;
        return go;
    }

    // A button with its label and its animated selector.
    static GameObject Button(string name, GameObject parent, float x, float y, string label, string selector)
    {
        GameObject go = Button(name, parent, x, y, 300, 90);
        if (label != null) Text(label, go, 0, 0);
        if (selector != null) Anim(selector, go, -180, 0, 5, 4);
        return go;
    }

    // A switch button: its label above, its two images.
    static GameObject Switch(string name, GameObject parent, float x, float y, string label, string on, string off)
    {
        GameObject go = Button(name, parent, x, y, 150, 150);
        Text(label, go, 0, 100);
        Img(on, go, 0, 0);
        Img(off, go, 0, 0);
        return go;
    }

    static MultiString M(string english, string spanish) { return new MultiString(english, spanish); }

    static GameObject Sound(string name, GameObject prefabs, bool loop = false)
    {
        GameObject go = Node(name, prefabs, 0, 0);
        AudioSource source = go.AddComponent<AudioSource>();
        // Unity's AudioClip has no public constructor, and its clips come from assets or
        // AudioClip.Create; here a clip is only a name.
        source.clip = new AudioClip(name);
        source.loop = loop;
        return go;
    }

    static List<AudioClip> Clips(string name, int count)
    {
        var clips = new List<AudioClip>();
        for (int i = 0; i < count; i++) clips.Add(new AudioClip(name + i));
        return clips;
    }

    // The camera, the GUI root, and an inactive holder for the prefabs.
    static GameObject Common(float rootX)
    {
        Camera camera = Node("Main Camera", null, 0, 0, -1000).AddComponent<Camera>();
        camera.orthographicSize = Screen.height / 2;
        Node("Root", null, rootX, 0);
        GameObject prefabs = Node("Prefabs", null, 0, 0);
        prefabs.SetActive(false);
        return prefabs;
    }

    static void Home()
    {
        GameObject prefabs = Common(0);
        GameObject root = GameObject.Find("Root");

        GameObject options = Node("GuiOptions", null, 0, 0);
        GuiOptions guiOptions = options.AddComponent<GuiOptions>();
        Img("BG", options, 0, 0, true, 1);
        Text("TxtPausa", options, 0, 430);
        guiOptions.btnSoundOn = Switch("btnSoundON", options, -250, 280, "txtSound", "ImgON", "ImgOFF");
        guiOptions.btnMusicOn = Switch("btnMusicON", options, 0, 280, "txtMusic", "ImgON", "ImgOFF");
        guiOptions.btnLanguages = Switch("btnLanguages", options, 250, 280, "txtLanguages", "ImgENG", "ImgSPA");
        guiOptions.btnResetData = Button("btnResetData", options, -270, -300, 180, 80);
        guiOptions.btnBack = Button("btnBack", options, 0, -420, "TxtContinuar", "SelectSiguiente");
        guiOptions.mtxtOptions = M("Options", "Opciones");
        guiOptions.mtxtBack = M("Back", "Volver");
        guiOptions.mtxtSound = M("Sound", "Sonido");
        guiOptions.mtxtMusic = M("Music", "Música");
        guiOptions.mtxtLanguage = M("Language", "Idioma");
        guiOptions.mtxtResetData = M("Reset data", "Borrar datos");

        GameObject credits = Node("GuiCredits", null, 0, 0);
        GuiCredits guiCredits = credits.AddComponent<GuiCredits>();
        Img("BG_ENG", credits, 0, 0, true, 1);
        Img("BG_SPA", credits, 0, 0, true, 1);
        guiCredits.btnBack = Button("btnBack", credits, 0, -420, "TxtContinuar", "SelectSiguiente");
        guiCredits.mtxtBack = M("Back", "Volver");

        GameObject instructions = Node("GuiInstructions", null, 0, 0);
        GuiInstructions guiInstructions = instructions.AddComponent<GuiInstructions>();
        Img("BG_ENG", instructions, 0, 0, true, 1);
        Img("BG_SPA", instructions, 0, 0, true, 1);
        Text("TxtInstructions", instructions, 0, 200);
        guiInstructions.btnBack = Button("btnBack", instructions, 0, -420, "TxtContinuar", "SelectSiguiente");
        guiInstructions.mtxtBack = M("Back", "Volver");
        guiInstructions.mtxtInstructions = M(
            "Touch the left or right half of the screen to move. Catch raw materials to buy them, build signs to make products from them, and sell signs to sell them. Each month's end, catch the taxes bar and pay 100 for each item you hold and each sale of the month.",
            "Toca la mitad izquierda o derecha de la pantalla para moverte. Atrapa materias primas para comprarlas, letreros de fabricar para hacer productos con ellas y letreros de vender para venderlos. Cada fin de mes, atrapa la barra de impuestos y paga 100 por cada objeto que tengas y cada venta del mes.");

        HomeController home = Node("SceneController", null, 0, 0).AddComponent<HomeController>();
        home.btnPlay = Button("btnPlay", root, 0, 128, "TxtPlay", "SelectNiveles");
        home.btnInstructions = Button("btnInstructions", root, 0, 0, "TxtInstructions", "SelectHint");
        home.btnOptions = Button("btnOptions", root, 0, -128, "TxtOptions", "SelectOptions");
        home.btnCredits = Button("btnCredits", root, 0, -256, "TxtCredits", "SelectCredits");
        home.MusicHomePrefab = Sound("MusicHome", prefabs, true);
        home.guiOptions = options;
        home.guiCredits = credits;
        home.guiInstructions = instructions;
        home.mtxtPlay = M("Play", "Jugar");
        home.mtxtInstructions = M("Instructions", "Instrucciones");
        home.mtxtOptions = M("Options", "Opciones");
        home.mtxtCredits = M("Credits", "Créditos");
    }

    static void LevelSelection()
    {
        GameObject prefabs = Common(150);
        Text("txtTitle", null, 0, 430);
        Text("txtBack", Button("btnBackToTittle", null, 0, -420, 300, 90), 0, 0);

        GameObject button = Button("BtnLevel", prefabs, 0, 0, 170, 280);
        BtnLevel btnLevel = button.AddComponent<BtnLevel>();
        Text("TxtLevel", button, 0, 110);
        GameObject art = Node("BtnLevel", button, 0, 0);
        foreach (string bg in new[] { "TutBG", "L1BG", "L2BG", "L3BG", "L4BG", "L5BG" }) Img(bg, art, 0, 0, false, 1);
        GameObject stars = Node("Stars", button, 0, -60);
        for (int i = 0; i < 3; i++)
        {
            Img("Star" + "ABC"[i] + "_Off", stars, (i - 1) * 50, 0, false);
            Img("Star" + "ABC"[i] + "_On", stars, (i - 1) * 50, 0, false);
        }
        Text("TxtScore", button, 0, -110);
        Img("Lock", button, 0, 0, true, -2);
        btnLevel.mtxtLevel = M("Level", "Nivel");
        btnLevel.mtxtScore = M("Best:", "Récord:");
        btnLevel.mtxtNoScore = M("No score", "Sin puntaje");

        LevelSelectionController selection = Node("SceneController", null, 0, 0).AddComponent<LevelSelectionController>();
        selection.numberOfLevels = 6;
        selection.maxColumns = 3;
        selection.btnLevelPrefab = button;
        selection.MusicSelectionPrefab = Sound("MusicSelection", prefabs, true);
        selection.mtxtTitle = M("Select a level", "Elige un nivel");
        selection.mtxtBack = M("Back", "Volver");
    }

    static void Level()
    {
        GameObject prefabs = Common(0);
        GameObject root = GameObject.Find("Root");

        // The GUI components come first, so that their Start runs before LevelController's.
        GameObject pause = Node("GuiPause", null, 0, 0);
        GuiPause guiPause = pause.AddComponent<GuiPause>();
        Img("BG", pause, 0, 0, true, 1);
        Text("TxtPausa", pause, 0, 430);
        Switch("btnSoundON", pause, -250, 200, "txtSound", "ImgON", "ImgOFF");
        Switch("btnMusicON", pause, 0, 200, "txtMusic", "ImgON", "ImgOFF");
        Switch("btnLanguages", pause, 250, 200, "txtLanguages", "ImgENG", "ImgSPA");
        Button("btnUnPause", pause, 0, -100, "TxtContinuar", "SelectSiguiente");
        Button("btnRetry", pause, 0, -220, "TxtReiniciar", "SelectReiniciar");
        Button("btnBack", pause, 0, -340, "TxtNiveles", "SelectNiveles");
        guiPause.mtxtPause = M("Pause", "Pausa");
        guiPause.mtxtLevels = M("Levels", "Niveles");
        guiPause.mtxtRetry = M("Retry", "Reiniciar");
        guiPause.mtxtContinue = M("Continue", "Continuar");
        guiPause.mtxtSound = M("Sound", "Sonido");
        guiPause.mtxtMusic = M("Music", "Música");
        guiPause.mtxtLanguage = M("Language", "Idioma");

        GameObject end = Node("GuiEnd", null, 0, 0);
        GuiEnd guiEnd = end.AddComponent<GuiEnd>();
        Img("BGWin", end, 0, 0, false, 1);
        Img("BGLose", end, 0, 0, false, 1);
        Text("TxtEndOfGame", end, 0, 330);
        Text("TxtNumericScore", end, 0, 250);
        GameObject stars = Node("Stars", end, 0, 150);
        for (int i = 0; i < 3; i++)
        {
            GameObject star = Node("Star" + i, stars, (i - 1) * 120, 0);
            Img("StarOn", star, 0, 0);
            Img("StarOff", star, 0, 0);
        }
        Button("btnRetry", end, -250, -200, null, "SelectReiniciar").transform.localScale = new Vector3(0.6f, 1, 1);
        Button("btnBack", end, 0, -200, null, "SelectNiveles").transform.localScale = new Vector3(0.6f, 1, 1);
        Button("btnNext", end, 250, -200, null, "SelectSiguiente").transform.localScale = new Vector3(0.6f, 1, 1);
        guiEnd.mtxtLevels = M("Levels", "Niveles");
        guiEnd.mtxtRetry = M("Retry", "Reiniciar");
        guiEnd.mtxtNext = M("Next", "Siguiente");
        guiEnd.mtxtLevelCompleted = M("Level completed!", "¡Nivel completado!");
        guiEnd.mtxtLevelFailed = M("Level failed", "Nivel fallido");
        guiEnd.mtxtNewHighScore = M("New high score!", "¡Nuevo récord!");

        GameObject help = Node("GuiHelp", null, 0, 0);
        GuiHelp guiHelp = help.AddComponent<GuiHelp>();
        Img("BG", help, 0, 0, true, 1);
        Img("BG_basic", help, 0, 0, true, 1);
        Text("TxtHelp", help, 0, 200);
        Button("btnUnPause", help, 0, -300, "TxtContinuar", "SelectSiguiente");
        guiHelp.mtxtHelp = M(
            "Touch left or right to move. Catch raw materials to buy them, build signs to make a product from its materials, sell signs to sell it. At each month's end, catch the taxes bar: 100 for each item held and each sale of the month.",
            "Toca a la izquierda o a la derecha para moverte. Atrapa materias primas para comprarlas, letreros de fabricar para hacer un producto con sus materiales y letreros de vender para venderlo. A fin de mes, atrapa la barra de impuestos: 100 por cada objeto que tengas y cada venta del mes.");
        guiHelp.mtxtContinue = M("Continue", "Continuar");

        GameObject presentation = Node("GuiPresentation", null, 0, 0);
        presentation.transform.localScale = new Vector3(0.6f, 0.6f, 1);
        GuiPresentation guiPresentation = presentation.AddComponent<GuiPresentation>();
        for (int i = 1; i <= 5; i++) Img("BGL" + i, presentation, 0, 0, false, 1);
        Text("TxtInfo", presentation, 0, 620);
        Button("btnUnPause", presentation, 0, -700, 300, 120);
        guiPresentation.mtxtInfo = M(
            "Make as much money as you can before the year ends, and keep enough to pay each month's taxes.",
            "Gana todo el dinero que puedas antes de que acabe el año, y guarda lo necesario para pagar los impuestos de cada mes.");

        LevelController game = Node("SceneController", null, 0, 0).AddComponent<LevelController>();
        game.numberOfLanes = 3;
        game.playableRect = new Rect(-0.5f, -0.5f, 1, 0.7f);
        game.inventoryRect = new Rect(-0.5f, 0.3f, 1, 0.12f);
        game.inventoryMaxCols = 8;
        game.inventoryMaxRows = 2;
        game.nextObjInventoryRect = new Rect(-0.5f, 0.24f, 1, 0.03f);
        game.nextObjInventoryMaxCols = 3;
        game.speed = 100;
        game.stunnedSpeed = 30;
        game.guiPause = pause;
        game.guiEnd = end;
        game.guiHelp = help;
        game.guiPresentation = presentation;

        game.level1_bg = Img("Level1BG", root, 0, 0, false, 20);
        game.level2_bg = Img("Level2BG", root, 0, 0, false, 20);
        game.level3_bg = Img("Level3BG", root, 0, 0, false, 20);
        game.level4_bg = Img("Level4BG", root, 0, 0, false, 20);
        game.level5_bg = Img("Level5BG", root, 0, 0, false, 20);
        game.txtMoney = Text("TxtMoney", root, -250, 480).GetComponent<TextMesh>();
        game.btnHelp = Button("btnHelp", root, 230, 480, 80, 60);
        game.btnPause = Button("btnPause", root, 330, 480, 80, 60);
        // The money meter: bars A (up to 4000) and B (4000 to 8000), money less taxes and money alone (A2, B2), and the goal stars.
        GameObject meter = Node("MoneyMeter", root, -330, 430);
        meter.transform.localScale = new Vector3(0.3f, 0.3f, 1);
        game.moneyBarA = Img("MoneyBarA", meter, 0, 0);
        game.moneyBarB = Img("MoneyBarB", meter, 0, -58);
        game.moneyBarA2 = Img("MoneyBarA2", meter, 0, 0, true, 1);
        game.moneyBarB2 = Img("MoneyBarB2", meter, 0, -58, true, 1);
        game.goalStars = Node("GoalStars", meter, 0, 0);
        foreach (string star in new[] { "A", "B", "C" })
        {
            GameObject goalStar = Node("GoalStar" + star, game.goalStars, 0, 0);
            Img("GS" + star + "_MoneyOff", goalStar, 0, 0);
            Img("GS" + star + "_MoneyOn", goalStar, 0, 0, false);
        }
        game.timeBar = Img("TimeBar", root, 0, 0);
        game.timeBar.transform.localScale = new Vector3(1, 20, 1);

        game.mtxtEndOfMonth = M("End of month", "Fin de mes");
        game.mtxtMoneyType = M("S/.", "S/.");
        game.mtxtLumber = M("Lumber", "Madera");
        game.mtxtCloth = M("Cloth", "Tela");
        game.mtxtNails = M("Nails", "Clavos");
        game.mtxtLeather = M("Leather", "Cuero");
        game.mtxtClothes = M("Clothes", "Ropa");
        game.mtxtShoes = M("Shoes", "Calzado");
        game.mtxtFurniture = M("Furniture", "Muebles");
        game.mtxtBuy = M("Buy", "Comprar");
        game.mtxtBuild = M("Build", "Fabricar");
        game.mtxtSell = M("Sell", "Vender");

        game.MusicLevelPrefab = Sound("MusicLevel", prefabs, true);
        game.SoundExitoPrefab = Sound("SoundExito", prefabs);
        game.SoundFracasoPrefab = Sound("SoundFracaso", prefabs);
        game.SoundComprarPrefab = Sound("SoundComprar", prefabs);
        game.SoundFabricarPrefab = Sound("SoundFabricar", prefabs);
        game.SoundVenderPrefab = Sound("SoundVender", prefabs);
        game.SoundPagarImpuestosPrefab = Sound("SoundPagarImpuestos", prefabs);
        game.VoiceMalabario = Sound("VoiceMalabario", prefabs);
        game.ClipsTutorialENG = Clips("TutorialENG", 19);
        game.ClipsTutorialSPA = Clips("TutorialSPA", 19);
        game.ClipsTutorial2ENG = Clips("Tutorial2ENG", 11);
        game.ClipsTutorial2SPA = Clips("Tutorial2SPA", 11);
        game.ClipsMalabarioWrongENG = Clips("WrongENG", 3);
        game.ClipsMalabarioWrongSPA = Clips("WrongSPA", 3);
        game.ClipsMalabarioStartENG = Clips("StartENG", 6);
        game.ClipsMalabarioStartSPA = Clips("StartSPA", 6);
        game.ClipsMalabarioItemENG = Clips("ItemENG", 10);
        game.ClipsMalabarioItemSPA = Clips("ItemSPA", 10);

        // Prefabs. The falling objects' sheet: 0-3 lumber, cloth, nails, leather; 4-6 build and 7-9 sell clothes,
        // shoes, furniture; 12 taxes; 16-18 clothes, shoes, furniture held.
        GameObject hero = Node("Hero", prefabs, 0, 0);
        hero.AddComponent<Hero>();
        hero.AddComponent<BoxCollider>().size = new Vector3(120, 160, 1);
        Anim("Sprite", hero, 0, 0, 4, 2);
        Anim("SpriteIdle", hero, 0, 0, 10, 7);
        Anim("SpriteAtrapa", hero, 0, 0, 6, 5);
        game.heroPrefab = hero;
        game.heroWins = Anim("HeroWins", prefabs, 0, 0, 10, 7);
        game.heroLose = Anim("HeroLose", prefabs, 0, 0, 8, 5);

        GameObject obj = Node("FallingObj", prefabs, 0, 0);
        obj.AddComponent<FallingObject>();
        obj.AddComponent<BoxCollider>().size = new Vector3(80, 80, 1);
        Anim("FallingObjSprite", obj, 0, 0, 5, 4);
        game.objPrefab = obj;

        GameObject taxes = Node("TaxesBar", prefabs, 0, 0);
        taxes.AddComponent<FallingObject>();
        taxes.AddComponent<TaxesBar>();
        taxes.AddComponent<BoxCollider>().size = new Vector3(Screen.width, 60, 1);
        Anim("FallingObjSprite", taxes, -300, 0, 5, 4);
        Text("TxtTaxes", taxes, 0, 0);
        game.taxesBarPrefab = taxes;

        GameObject icon = Node("Icon", prefabs, 0, 0);
        icon.AddComponent<FallingObjectIcon>();
        Anim("FallingObjSprite", icon, 0, 0, 5, 4);
        game.objIconPrefab = icon;

        GameObject transaction = Text("Transaction", prefabs, 0, 0);
        transaction.AddComponent<FallingPrice>();
        game.objTransaction = transaction;

        GameObject hint = Node("FallingHint", prefabs, 0, 0);
        hint.AddComponent<FallingHint>();
        hint.AddComponent<BoxCollider>().size = new Vector3(200, 100, 1);
        foreach (string side in new[] { "PriceLeft", "PriceRight", "BuildLeft", "BuildRight", "SellLeft", "SellRight" }) Img(side, hint, 0, 0);
        Text("txtAccion", hint, 0, 30);
        Text("txtProduct", hint, 0, 0);
        Text("txtPrice", hint, 0, -30);
        game.objFallingHint = hint;

        string[] steps = { "Level_TutTelaC", "Level_TutCueroC", "Level_TutFRopaC", "Level_TutRopaC", "Level_TutRopaGris", "Level_TutClavosC", "Level_TutFCalzadoC", "Level_TutCalzadoC", "Level_TutCalzadoGris" };
        game.tutInvPrefab = TutorialPanel("TutInventory", prefabs, steps);
        steps = new[] { "Level_TutTelaC", "Level_TutClavosC", "Level_TutMaderaC", "Level_TutFMuebleC", "Level_TutMuebleC", "Level_TutMuebleGris" };
        game.SecondTutInvPrefab = TutorialPanel("SecondTutInventory", prefabs, steps);
    }

    // The tutorial's panel: its background and a light for each step, all off.
    static GameObject TutorialPanel(string name, GameObject prefabs, string[] steps)
    {
        GameObject panel = Node(name, prefabs, 0, 0);
        Img("Level_TutInventoryBG", panel, 0, 0, false, 1);
        for (int i = 0; i < steps.Length; i++) Img(steps[i], panel, (i - steps.Length / 2) * 80, 0, false);
        return panel;
    }
}
