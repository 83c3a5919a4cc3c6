// The host's part: the assets as the editor would hold them, and each scene built in code, as its
// scene file would.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds everything in code: MakeAssets creates the shared data context, one handler per Data
/// field, Data and DataGame, and Build turns a scene name into GameObjects with their components,
/// fields and listeners set. Each game scene makes its controller and UI, then calls GameScene,
/// which loads the catalogue on first use, adds the camera and user panel, and adds Game last with
/// the controllers' methods as its listeners. Small shared builders make plain objects, UI
/// children, buttons, hidden dialogs and list button prefabs.
/// </summary>
public static class Scenes
{
    /// <summary>The build order, for Application.LoadLevel(int).</summary>
    public static readonly string[] names = { "menu", "hangar", "garage", "shop", "world" };
    /// <summary>
    /// Set by MakeAssets and read by every scene built afterwards, so the same assets serve each
    /// scene load.
    /// </summary>
    public static Data data;
    public static DataGame game;
    /// <summary>
    /// Reset by MakeAssets and set by LoadCatalogue, so the catalogue is requested once per set of
    /// assets.
    /// </summary>
    static bool __catalogueLoaded;

    /// <summary>A DataContext with the url, one of each handler, Data and DataGame.</summary>
    public static void MakeAssets(string url)
    {
        DataContext context = ScriptableObject.CreateInstance<DataContext>();
        context.url = url;
        data = ScriptableObject.CreateInstance<Data>();
        foreach (FieldInfo f in typeof(Data).GetFields())
        {
            // Each public field of Data is taken as a handler type: it gets a new instance with
            // the shared context, plus data and collection when it has those fields; a type
            // without a public context field makes GetField return null and SetValue throw.
            ScriptableObject handler = ScriptableObject.CreateInstance(f.FieldType);
            f.FieldType.GetField("context").SetValue(handler, context);
            f.FieldType.GetField("data")?.SetValue(handler, data);
            FieldInfo collection = f.FieldType.GetField("collection");
            // ?. skips the argument too, so collection.FieldType is never read when the field is
            // missing; the collection type needs a parameterless constructor.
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
            case "hangar": Hangar(); break;
            case "shop": Shop(); break;
            case "garage": Garage(); break;
            case "world": World(); break;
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
        // Extra component types go to the GameObject constructor before T is added, so Planet and
        // Blackhole already have a Renderer to take their material.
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
        // The flag is set before the loads are asked for, so later game scenes skip the request.
        __catalogueLoaded = true;
        data.shipModuleHandler.Load((modules, www) =>
        {
            // !m.prefab uses Unity's object test, so a record without a prefab gets a new object
            // named after it, and one with a prefab keeps it.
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

    /// <summary>
    /// The camera, the player's panel and, last, so that the controllers start first, the Game
    /// with its events wired.
    /// </summary>
    static void GameScene(UnityAction<DataGame> initialized, params UnityAction<DataGame>[] reloaded)
    {
        if (!__catalogueLoaded) LoadCatalogue();
        New<Camera>("Main Camera").transform.position = new Vector3(0, 0, -10);
        GameUserPanel panel = UI<GameUserPanel>("User Panel", null);
        panel.label = UI<Text>("Label", panel.transform);
        // Game.Start calls game.Load(0); its events reach the listeners added below, the
        // initialized one if given and each reloaded one in the order passed.
        Game start = New<Game>("Game");
        start.game = game;
        if (initialized != null) start.onInitialized.AddListener(initialized);
        foreach (UnityAction<DataGame> loaded in reloaded) start.onReloaded.AddListener(loaded);
    }

    static void Hangar()
    {
        HangarInitiator hangar = New<HangarInitiator>("Hangar");
        hangar.game = game;
        hangar.userShipPreview = new GameObject("Preview");
        Transform ui = new GameObject("Canvas", typeof(RectTransform)).transform;
        Texts(hangar, ui);
        hangar.playAction = UIButton("Play", ui, hangar.Play).gameObject;
        hangar.otherActions = new[] { UIButton("Garage", ui, hangar.Garage).gameObject, UIButton("Edit", ui, hangar.EditDialog).gameObject, UIButton("Delete", ui, hangar.DeleteDialog).gameObject };
        UIButton("Add", ui, hangar.AddDialog);
        hangar.addDialog = Dialog("Add Dialog", ui);
        hangar.editDialog = Dialog("Edit Dialog", ui);
        // editName sits inside the edit dialog, so while the dialog is inactive it is hidden and
        // absent from Screen.
        hangar.editName = UI<InputField>("Name", hangar.editDialog.transform);
        hangar.deleteDialog = Dialog("Delete Dialog", ui);
        HangarUserShipList list = New<HangarUserShipList>("Ship List");
        list.panel = UI<RectTransform>("Ships", list.transform);
        list.showIfEmpty = UI<Text>("No Ships", list.transform).gameObject;
        list.buttonPrefab = Prefab<HangarUserShipButton>("Ship Button");
        // Both Loaded methods listen to onReloaded, the controller's before the list's; nothing
        // listens to onInitialized.
        GameScene(null, hangar.Loaded, list.Loaded);
    }

    static void Shop()
    {
        ShopShipModuleTypeLoader loader = New<ShopShipModuleTypeLoader>("Shop");
        loader.game = game;
        loader.shipModulePreview = new GameObject("Preview");
        Transform ui = new GameObject("Canvas", typeof(RectTransform)).transform;
        Texts(loader, ui);
        loader.buyButton = UIButton("Buy", ui, loader.Purchase);
        loader.scrollBar = UI<UIScrollbar>("Module Bar", ui);
        loader.scrollBar.scrollbar = UI<Scrollbar>("Scrollbar", loader.scrollBar.transform);
        // UIScrollbar passes RoundToInt(value * (count - 1)): after Size(5), a bar value of 0.5
        // loads item 2, and Size itself selects item 0.
        loader.scrollBar.onSelect.AddListener(loader.LoadShipModule);
        ShopShipModuleTypeList list = New<ShopShipModuleTypeList>("Type List");
        list.panel = UI<RectTransform>("Types", list.transform);
        list.loader = loader;
        list.buttonPrefab = Prefab<ShopShipModuleTypeButton>("Type Button");
        GameScene(null, loader.Loaded, list.Loaded);
    }

    static void Garage()
    {
        GarageUserShipBuilder garage = New<GarageUserShipBuilder>("Garage");
        garage.game = game;
        garage.userShipPreview = new GameObject("Ship Preview");
        garage.shipModulePreview = new GameObject("Module Preview");
        garage.shipCameraContainer = new GameObject("Ship Camera").transform;
        garage.isHullConnector = Handle("Hull Handle");
        garage.isNotHullConnector = Handle("Handle");
        Transform ui = new GameObject("Canvas", typeof(RectTransform)).transform;
        garage.shipLocator = UI<RectTransform>("Ship Locator", ui);
        garage.shipLocator.position = new Vector3(Camera.WIDTH / 2f, Camera.HEIGHT / 2f, 0);
        garage.shipLocator.sizeDelta = new Vector2(600, 600);
        garage.shipZoom = UI<Scrollbar>("Zoom", ui);
        // Moving the Zoom bar, also by a step such as "GarageUserShipBuilder.shipZoom 0.25",
        // reaches SetZoom through this listener.
        garage.shipZoom.onValueChanged.AddListener(garage.SetZoom);
        Texts(garage, ui);
        UIButton("Set Core", ui, garage.SetCore);
        UIButton("Sell", ui, garage.Sell);
        UIButton("Hangar", ui, () => garage.Goto("hangar"));
        GarageUserShipList list = New<GarageUserShipList>("Ship List");
        list.panel = UI<RectTransform>("Ships", list.transform);
        list.showIfEmpty = UI<Text>("No Ships", list.transform).gameObject;
        list.buttonPrefab = Prefab<GarageUserShipButton>("Ship Button");
        GameScene(null, garage.Loaded, list.Loaded);
    }

    static void World()
    {
        WorldSectorManager world = New<WorldSectorManager>("World");
        world.game = game;
        Transform ui = new GameObject("Canvas", typeof(RectTransform)).transform;
        world.shipController = New<WorldShipController>("Ship Controller");
        world.shipController.speed = UI<Scrollbar>("Speed", ui);
        world.shipController.steering = UI<Scrollbar>("Steering", ui);
        world.shipController.steering.value = 0.5f;
        world.shipController.paralax = new Material("parallax");
        world.shipCamera = New<WorldShipCamera>("Ship Camera");
        New<ShipCamera>("Background Camera").bgMaterial = new Material("background");
        // World listens only to onInitialized, through InitializeUserShip; nothing here listens to
        // onReloaded.
        GameScene(world.InitializeUserShip);
    }

    static GarageAnchorDragger Handle(string name)
    {
        GarageAnchorDragger handle = New<GarageAnchorDragger>(name);
        Engine.MakeAsset(handle.gameObject);
        return handle;
    }

    /// <summary>A Text for each of the controller's Text fields, named after the field.</summary>
    static void Texts(Component controller, Transform parent)
    {
        // Fields are read from the controller's runtime type, and each text lands under parent
        // with its field's name, so a step can reach it as Canvas/fieldName.
        foreach (FieldInfo f in controller.GetType().GetFields())
            if (f.FieldType == typeof(Text)) f.SetValue(controller, UI<Text>(f.Name, parent));
    }

    static GameObject Dialog(string name, Transform parent)
    {
        GameObject dialog = UI<RectTransform>(name, parent).gameObject;
        // Inactive from the start, so the dialog and all under it are missing from Screen until
        // something activates it.
        dialog.SetActive(false);
        return dialog;
    }

    /// <summary>A list button prefab: a Button with a label, and T told its label (and button).</summary>
    static T Prefab<T>(string name) where T : Component
    {
        Button button = UI<Button>(name, null);
        T item = button.gameObject.AddComponent<T>();
        // label is required: a type without a public label field makes GetField return null and
        // SetValue throw.
        typeof(T).GetField("label").SetValue(item, UI<Text>("Label", button.transform));
        typeof(T).GetField("button")?.SetValue(item, button);
        Engine.MakeAsset(button.gameObject);
        return item;
    }

    static T New<T>(string name, params Type[] components) where T : Component
    {
        return new GameObject(name, components).AddComponent<T>();
    }

    static T UI<T>(string name, Transform parent) where T : Component
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        // false keeps the object's local position and scale as made; a null parent leaves it a
        // root.
        go.transform.SetParent(parent, false);
        // Asking for RectTransform returns the one made with the object instead of adding a
        // second.
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    static Button UIButton(string name, Transform parent, UnityAction onClick)
    {
        Button button = UI<Button>(name, parent);
        // The Label child shows the button's name; a click step finds the Button first, since it
        // handles clicks itself.
        UI<Text>("Label", button.transform).text = name;
        button.onClick.AddListener(onClick);
        return button;
    }
}
