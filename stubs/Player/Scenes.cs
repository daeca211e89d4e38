// Stand-in for the scene and prefab files of Unity's editor: the three scenes built in code, with the objects the
// scripts look up by name, the public fields they read, and the components they use. Art is blank; clips are named placeholders.
using System.Collections.Generic;
using Definitions;
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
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
    }
}
