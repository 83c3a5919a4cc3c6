// The host's part: the assets as the editor would hold them, and each scene built in code, as its
// scene file would.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>The build order, for Application.LoadLevel(int).</summary>
    public static readonly string[] names = { "menu", "hangar", "garage", "shop", "world" };
    public static Data data;
    public static DataGame game;
    static bool __catalogueLoaded;

    /// <summary>A DataContext with the url, one of each handler, Data and DataGame.</summary>
    public static void MakeAssets(string url)
    {
        DataContext context = ScriptableObject.CreateInstance<DataContext>();
        context.url = url;
        data = ScriptableObject.CreateInstance<Data>();
        foreach (FieldInfo f in typeof(Data).GetFields())
        {
            ScriptableObject handler = ScriptableObject.CreateInstance(f.FieldType);
            f.FieldType.GetField("context").SetValue(handler, context);
            f.FieldType.GetField("data")?.SetValue(handler, data);
            FieldInfo collection = f.FieldType.GetField("collection");
            collection?.SetValue(handler, Activator.CreateInstance(collection.FieldType));
            f.SetValue(data, handler);
        }
        game = ScriptableObject.CreateInstance<DataGame>();
        game.data = data;
        __catalogueLoaded = false;
    }

    public static void Build(string name)
    {
        switch (name)
        {
            case "menu": Menu(); break;
            case "hangar": case "garage": case "shop": case "world": GameScene(); break;
            default: throw new ArgumentException("no scene " + name);
        }
    }

    static void Menu()
    {
        MainMenu menu = New<MainMenu>("Main Menu");
        menu.gotoHangar = UIButton("Hangar", menu.transform, () => menu.GotoScene("hangar"));
        menu.gotoGarage = UIButton("Garage", menu.transform, () => menu.GotoScene("garage"));
        menu.gotoShop = UIButton("Shop", menu.transform, () => menu.GotoScene("shop"));
        menu.exit = UIButton("Exit", menu.transform, menu.Quit);
        ButtonNextLevel next = New<ButtonNextLevel>("Next Level");
        UIButton("Play", next.transform, () => next.NextLevelButton(1));
        New<RotateForward>("Rotate Forward");
        New<RotateRight>("Rotate Right");
        New<RotateUniform>("Rotate Uniform");
        New<colorjs>("Light", typeof(Light));
        New<colorjs1>("Soft Light", typeof(Light));
        New<colortime>("Planet", typeof(Renderer)).GetComponent<Renderer>().sharedMaterial = new Material("planet");
        New<Blackhole>("Blackhole", typeof(Renderer)).GetComponent<Renderer>().sharedMaterial = new Material("blackhole");
        New<SimpleRotateScale>("Twister");
    }

    /// <summary>
    /// Loads the catalogue into the ship module and entity type handlers, once, and gives each record
    /// without a prefab a blank placeholder.
    /// </summary>
    static void LoadCatalogue()
    {
        __catalogueLoaded = true;
        data.shipModuleHandler.Load((modules, www) =>
        {
            foreach (DataShipModule m in modules) if (!m.prefab) m.prefab = Placeholder(m.name);
        });
        data.entityTypeHandler.Load((types, www) =>
        {
            foreach (DataEntityType t in types) if (!t.prefab) t.prefab = Placeholder(t.name);
        });
    }

    static GameObject Placeholder(string name)
    {
        GameObject placeholder = new GameObject(name, typeof(BoxCollider));
        Engine.MakeAsset(placeholder);
        return placeholder;
    }

    /// <summary>The camera, the player's panel and the Game that starts the scene.</summary>
    static Game GameScene()
    {
        if (!__catalogueLoaded) LoadCatalogue();
        New<Camera>("Main Camera").transform.position = new Vector3(0, 0, -10);
        GameUserPanel panel = UI<GameUserPanel>("User Panel", null);
        panel.label = UI<Text>("Label", panel.transform);
        Game start = New<Game>("Game");
        start.game = game;
        return start;
    }

    static T New<T>(string name, params Type[] components) where T : Component
    {
        return new GameObject(name, components).AddComponent<T>();
    }

    static T UI<T>(string name, Transform parent) where T : Component
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    static Button UIButton(string name, Transform parent, UnityAction onClick)
    {
        Button button = UI<Button>(name, parent);
        UI<Text>("Label", button.transform).text = name;
        button.onClick.AddListener(onClick);
        return button;
    }
}
