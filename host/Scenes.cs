// The Unity player's part: builds the four scenes and the prefabs as the editor would have saved
// them, with the scripts' fields in place. The map and the models are placeholders.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    private static bool registered;

    public static void register()
    {
        if (registered)
        {
            return;
        }
        registered = true;
        GameObject mainBox = ui<MainBox>("MainBox", "txt_gold txt_level btn_mclose:onMusic btn_mopen:onMusic btn_vibclose:onShock btn_vibopen:onShock btn_start:onStart btn_check:onCheck btn_shop:onShop");
        GameObject noviceguideBox = ui<NoviceguideBox>("NoviceguideBox", "btn_next:nextClick");
        GameObject shopItem = ui<ShopItem>("ShopItem", "txt_name txt_price shop_skin btn_buy:onBuy btn_use:onUse btn_choice:", s => s.shop_skin.AddComponent<Image>());
        GameObject shopBox = ui<ShopBox>("ShopBox", "txt_gold item_data btn_close:hideBox", s => s.shopItem = shopItem);
        GameObject checkpointItem = ui<CheckpointItem>("CheckpointItem", "btn_lock: btn_lock/txt_lock_lv btn_unlock:onItemClick btn_unlock/txt_unlock_lv img_select:onItemClick img_select/txt_select_lv");
        GameObject checkpointBox = ui<CheckpointBox>("CheckpointBox", "item_data btn_close:hideBox", s => s.checkItem = checkpointItem);
        GameObject guideBox = ui<GuideBox>("GuideBox", "txt_lv btn_next:nextClick");
        GameObject gameUIBox = ui<GameUIBox>("GameUIBox", "txt_gold txt_lv");
        GameObject failBox = ui<FailBox>("FailBox", "spr_rest spr_ad btn_ad:onAd btn_back:onBack");
        GameObject gameEndBox = ui<GameEndBox>("GameEndBox", "txt_gold btn_ad:onAd btn_next:onNext btn_close:hideBox");
        ui<SysTips>("Tips", "txt_info", s => animator(s.gameObject, "Tips_1"), "gameui/Tips");
        foreach (RoleData role in table<RoleDataList>("RoleData").ROW)
        {
            Engine.prefab(() => model(System.IO.Path.GetFileName(role.anim)), role.anim);
            Engine.prefab(particles, role.particle);
            Engine.prefab(() => new GameObject("trail"), role.trail);
        }
        foreach (TollgateData tollgate in table<TollgateList>("TollgateData").ROW)
        {
            Engine.prefab(() => map(tollgate.scenename), tollgate.Url);
        }

        Engine.registerScene("LogoScene", () => {
            common();
            new GameObject("LogoScene").AddComponent<LogoScene>();
        });
        Engine.registerScene("MainScene", () => {
            common();
            MainScene scene = new GameObject("MainScene").AddComponent<MainScene>();
            scene.mapData = new GameObject("mapData");
            scene.roleData = new GameObject("roleData");
            scene.uiData = new GameObject("uiData");
            scene.mainBox = mainBox;
            scene.noviceguideBox = noviceguideBox;
            scene.shopBox = shopBox;
            scene.checkpointBox = checkpointBox;
        });
        Engine.registerScene("GameScene", () => {
            GameObject cam = common();
            GameScene scene = new GameObject("GameScene").AddComponent<GameScene>();
            scene.uidata = new GameObject("uidata");
            scene.mapui = new GameObject("mapui");
            scene.guidebox = guideBox;
            scene.gameuibox = gameUIBox;
            scene.gameFailBox = failBox;
            GameObject panel = child(scene.uidata, "instancePanel");
            GameObject hint = child(panel, "novice1");
            hint.AddComponent<Text>().text = "hint 1";
            panel.AddComponent<NoviceManager>().novice = new List<GameObject> { hint };

            GameObject role = new GameObject("Role");
            role.transform.position = new Vector3(0, 0.5f, 0);
            RoleManager manager = role.AddComponent<RoleManager>();
            manager.roledata = child(role, "roledata");
            manager.partdata = child(role, "partdata");
            manager.partdata.AddComponent<ParticleManage>();
            manager.cam = cam;
            manager.instancePanel = panel;
            role.AddComponent<Rigidbody>().useGravity = false;
            role.AddComponent<SphereCollider>();
            GameObject sensor = child(role, "Sensor", 0, -0.5f);
            sensor.AddComponent<Sensor>();
            box(sensor, 0.2f, 0.2f, 0.2f).isTrigger = true;

            GameObject cloud = new GameObject("CloudCam");
            cloud.transform.position = new Vector3(0, 6, 20);
            cloud.AddComponent<CloudCam>().role = role;
            new GameObject("FPSDisplay").AddComponent<FPSDisplay>();
        });
        Engine.registerScene("GameOverScene", () => {
            common();
            GameEndScene scene = new GameObject("GameEndScene").AddComponent<GameEndScene>();
            scene.mapData = new GameObject("mapData");
            scene.roleData = new GameObject("roleData");
            scene.uiData = new GameObject("uiData");
            scene.gameEndBox = gameEndBox;
        });
    }

    // The camera and the music player every scene has.
    private static GameObject common()
    {
        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(-7.3f, 1.94f, -5);
        cam.AddComponent<Camera>();
        GameObject audio = new GameObject("Audio");
        audio.AddComponent<AudioManage>().audiosource = audio.AddComponent<AudioSource>();
        return cam;
    }

    /// <summary>
    /// A box or item prefab: the script on a RectTransform root, and a child for each word of the
    /// spec ("parent/name" nests it). The child fills the script's field of that name; "name:handler"
    /// makes it a Button whose click sends the handler to the script.
    /// </summary>
    private static GameObject ui<T>(string name, string spec, Action<T> setup = null, string path = null) where T : MonoBehaviour
    {
        return Engine.prefab(() => {
            GameObject root = new GameObject(name, typeof(RectTransform));
            if (typeof(BaseBox).IsAssignableFrom(typeof(T)))
            {
                animator(root, "BoxShow", "BoxHide").addState("BoxShow", 1, "showOver");
            }
            T script = root.AddComponent<T>();
            foreach (string word in spec.Split(' '))
            {
                string[] parts = word.Split(':');
                string[] names = parts[0].Split('/');
                Transform parent = root.transform;
                for (int i = 0; i < names.Length - 1; i++)
                {
                    parent = parent.Find(names[i]);
                }
                GameObject go = new GameObject(names[names.Length - 1], typeof(RectTransform));
                go.transform.SetParent(parent, false);
                FieldInfo field = typeof(T).GetField(go.name);
                if (field != null && (field.FieldType == typeof(Text) || field.FieldType == typeof(Button)))
                {
                    go.AddComponent(field.FieldType);
                }
                if (parts.Length > 1)
                {
                    Button button = go.GetComponent<Button>() ?? go.AddComponent<Button>();
                    string handler = parts[1];
                    if (handler != "")
                    {
                        button.onClick.AddListener(() => script.SendMessage(handler));
                    }
                }
                if (field != null)
                {
                    field.SetValue(script, field.FieldType == typeof(GameObject) ? go : go.GetComponent(field.FieldType));
                }
            }
            if (setup != null)
            {
                setup(script);
            }
            return root;
        }, path);
    }

    private static GameObject model(string name)
    {
        GameObject go = new GameObject(name);
        animator(go, "idle", RoleAnim.RUN, RoleAnim.JUMP, RoleAnim.AIRHIKE, RoleAnim.DOWN, RoleAnim.DIE).addState(RoleAnim.GROUND, 0.01f);
        go.AddComponent<RoleAnim>();
        return go;
    }

    private static GameObject particles()
    {
        GameObject go = new GameObject("particle");
        foreach (string name in new[] { ParticleManage.GROUND, ParticleManage.RUN, ParticleManage.DIE, ParticleManage.EAT, ParticleManage.END })
        {
            child(go, name).AddComponent<ParticleSystem>().main.loop = name == ParticleManage.RUN;
        }
        return go;
    }

    /// <summary>
    /// The placeholder level: ground with a gap whose bottom block ends a fall, a checkpoint at the
    /// start and one midway, an obstacle in each checkpoint section, a coin, a hint trigger before
    /// the first obstacle, the finish flag, and the moving parts beside the track.
    /// </summary>
    private static GameObject map(string name)
    {
        GameObject map = new GameObject(name);
        GameObject block = child(map, "Block");
        box(child(block, "Block1", 30, 0.25f), 1, 0.5f, 1);
        box(child(block, "Block2", 95, 0.25f), 1, 0.5f, 1);
        box(child(block, "Block3", 62, -3), 4, 2, 4);
        GameObject point = child(block, "BlockPoint", 85, 1, 3);
        box(point, 1, 1, 1);
        GameObject points = child(point, "point");
        child(points, "p1");
        child(points, "p2", 0, 3);
        GameObject rotation = child(block, "BlockRotation", 80, 1, 3);
        box(rotation, 3, 0.5f, 1);
        GameObject targets = child(rotation, "rotation");
        child(targets, "30_60");
        child(targets, "0_60");
        GameObject ball = child(block, "BlockBall", 100, 5, 3);
        ball.AddComponent<SphereCollider>();
        ball.AddComponent<Rigidbody>().useGravity = false;
        child(ball, "start", -25);

        GameObject normal = child(map, "Normal");
        box(child(normal, "Normal1", 27.5f, -2), 65, 4, 4);
        box(child(normal, "Normal2", 102, -2), 76, 4, 4);
        GameObject plank = child(child(normal, "Seesaw1", 95, 1, 3), "Normal");
        plank.AddComponent<Rigidbody>().useGravity = false;
        box(plank, 4, 0.2f, 1);

        GameObject relive = child(map, "Relivepos");
        child(relive, "cp1", 0, 0.5f);
        child(relive, "cp2", 70, 0.5f);
        GameObject coin = child(map, "Coin1", 10, 0.5f);
        box(coin, 1, 1, 1).isTrigger = true;
        animator(coin, "idle", RoleManager.ANIM_GET);
        box(child(map, "Novice1", 22, 1.5f), 4, 3, 4).isTrigger = true;
        GameObject finish = child(map, "Finish", 120, 3);
        box(finish, 1, 6, 4).isTrigger = true;
        animator(finish, "idle", RoleManager.END_ANIM);
        return map;
    }

    private static GameObject child(GameObject parent, string name, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    private static BoxCollider box(GameObject go, float x, float y, float z)
    {
        BoxCollider c = go.AddComponent<BoxCollider>();
        c.size = new Vector3(x, y, z);
        return c;
    }

    // An Animator with states of 1 s; the first is the default.
    private static Animator animator(GameObject go, params string[] states)
    {
        Animator a = go.AddComponent<Animator>();
        foreach (string state in states)
        {
            a.addState(state);
        }
        a.defaultState = states[0];
        return a;
    }

    private static T table<T>(string name)
    {
        return JsonUtility.FromJson<T>(((TextAsset)Resources.Load("Data/" + name)).text);
    }
}
