// Stands in for the scenes and prefabs saved in the Unity editor: each is built in code from the
// game's own components, with their inspector fields set. Art and sound are blank placeholders.
using Danmaku;
using Danmaku.YoumuC;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Registers the three scenes, build index 0 first, and the prefabs the skills load.
    /// </summary>
    public static void Register()
    {
        // The order of adding sets the build index: Start is 0, the scene Program loads first,
        // then Main is 1 and City is 2. Adding again under the same name replaces the scene in
        // place, so calling Register twice keeps these indexes.
        Engine.AddScene("Start", BuildStart);
        Engine.AddScene("Main", BuildMain);
        Engine.AddScene("City", BuildCity);

        // Each prefab builder runs on the first Resources.Load of its path and the result is kept,
        // so ObjectPool instantiates copies of one built object per path.
        Engine.AddPrefab("YoumuC/BulletSofaFire", () =>
        {
            GameObject go = new GameObject("BulletSofaFire");
            go.AddComponent<TrailRenderer>();
            BulletLine b = go.AddComponent<BulletLine>();
            b.speed = 15;
            b.Dis = 3;
            b.radius = 0.3f;
            b.damage = 200;
            b.MPGraze = 5;
            return go;
        });
        Engine.AddPrefab("YoumuC/BulletFL", () =>
        {
            GameObject go = new GameObject("BulletFL");
            BulletFL b = go.AddComponent<BulletFL>();
            b.speedIni = 8;
            b.speedmin = 6;
            b.timeFL = 1;
            b.radius = 0.5f;
            b.damage = 200;
            b.CreateCount = 12;
            b.SpdMin = 3;
            b.SpdZone = 4;
            b.MPGraze = 5;
            return go;
        });
        // The two BulletNormal prefabs differ only in speed: 0 for BulletN, 6 for
        // BulletParticleAndWave.
        Engine.AddPrefab("YoumuC/BulletN", () => Normal("BulletN", 0));
        Engine.AddPrefab("YoumuC/BulletParticleAndWave", () => Normal("BulletParticleAndWave", 6));
        Engine.AddPrefab("YoumuC/BulletTVBeamDes", () => Beam<BulletBeamTVDes>("BulletTVBeamDes"));
        Engine.AddPrefab("YoumuC/BulletTVBeamDir", () => Beam<BulletBeamTVDir>("BulletTVBeamDir"));
        // The three star prefabs differ in RadiusPhase1, which is 1.5, 2.5 and 3.5, and in Inv,
        // which is 2, -2 and 2.
        Engine.AddPrefab("YoumuC/BulletStarIn", () => Star("BulletStarIn", 1.5f, 2));
        Engine.AddPrefab("YoumuC/BulletStarMid", () => Star("BulletStarMid", 2.5f, -2));
        Engine.AddPrefab("YoumuC/BulletStarOut", () => Star("BulletStarOut", 3.5f, 2));
        Engine.AddPrefab("YoumuC/WaveAndParicle", () =>
        {
            GameObject go = new GameObject("WaveAndParicle");
            go.AddComponent<BulletWaveAndParticleCreater>().AngleSpeedVar = 60;
            return go;
        });
        Engine.AddPrefab("YoumuC/BulletHyperBed", () =>
        {
            GameObject go = new GameObject("BulletHyperBed");
            BulletBed b = go.AddComponent<BulletBed>();
            b.speed = 8;
            b.radius = 1.5f;
            b.damage = 400;
            b.MPGraze = 10;
            return go;
        });
        // Warning is a bare object with no components.
        Engine.AddPrefab("YoumuC/Warning", () => new GameObject("Warning"));
    }

    static GameObject Normal(string name, float speed)
    {
        GameObject go = new GameObject(name);
        BulletNormal b = go.AddComponent<BulletNormal>();
        b.speed = speed;
        b.radius = 0.2f;
        b.damage = 100;
        b.MPGraze = 2;
        return go;
    }

    /// <summary>
    /// Builds a bullet with a child named Beam, assigned to its Beam field. T is only known to be a
    /// Bullet, so each concrete type is matched to reach its own fields. Both types get the same
    /// radius, start speed and JudgeTime, and any other T gets only MPGraze.
    /// </summary>
    static GameObject Beam<T>(string name) where T : Bullet
    {
        GameObject go = new GameObject(name);
        GameObject beam = new GameObject("Beam");
        beam.transform.parent = go.transform;
        T b = go.AddComponent<T>();
        b.MPGraze = 5;
        if (b is BulletBeamTVDes des)
        {
            des.Beam = beam;
            des.radius = 0.3f;
            des.speedStart = 3;
            des.JudgeTime = 0.5f;
        }
        else if (b is BulletBeamTVDir dir)
        {
            dir.Beam = beam;
            dir.radius = 0.3f;
            dir.speedStart = 3;
            dir.JudgeTime = 0.5f;
        }
        return go;
    }

    static GameObject Star(string name, float radius, int inv)
    {
        GameObject go = new GameObject(name);
        BulletStarAttack b = go.AddComponent<BulletStarAttack>();
        b.RadiusPhase1 = radius;
        b.Inv = inv;
        b.bulletRadius = 0.3f;
        b.damage = 300;
        b.MPGraze = 5;
        return go;
    }

    static void BuildStart()
    {
        // The description panel and Black start inactive, so Describe shows both hidden until UIS
        // activates them.
        GameObject des = new GameObject("UIDes");
        des.SetActive(false);
        GameObject black = new GameObject("Black");
        black.SetActive(false);
        UIS uis = new GameObject("UIS").AddComponent<UIS>();
        uis.UIDes = des;
        uis.Black = black;
        // Both texts are needed because Describe reads texta.text and textb.text whenever a UIS
        // exists.
        uis.texta = new GameObject("TextA").AddComponent<Text>();
        uis.textb = new GameObject("TextB").AddComponent<Text>();
    }

    static void BuildMain()
    {
        AddAudioManager();
        new GameObject("StartUI").AddComponent<StartUI>();
        new GameObject("MyGlobalDebug").AddComponent<MyGlobalDebug>();
    }

    static void BuildCity()
    {
        AddAudioManager();
        // The fighters stand 10 units apart on the z axis, at -5 and 5, with model yaw 0 and 180,
        // so they face each other.
        AddFighter(1, new Vector3(0, 0, -5), 0);
        AddFighter(2, new Vector3(0, 0, 5), 180);
        new GameObject("BulletManager").AddComponent<BulletManager>();

        GameObject camera = new GameObject("Main Camera");
        // Pitching 90 degrees about x turns the camera's forward axis from +z to -y, so it looks
        // straight down on the fighters.
        camera.transform.rotation = Quaternion.Euler(90, 0, 0);
        camera.AddComponent<MainCamera>();
        new GameObject("UIATZ").AddComponent<UIATZ>().CameraTrans = camera.transform;

        // Each bar object carries an Image beside its script, because Program.Fill reads
        // fillAmount from the Image on the object found by type.
        AddBar<UI_HP>("UI_HP");
        AddBar<UI_HP2>("UI_HP2");
        AddBar<UI_MP>("UI_MP");
        AddBar<UI_MP2>("UI_MP2");
        AddBar<UI_SPA>("UI_SPA");
        AddBar<UI_SPA2>("UI_SPA2");
        AddBar<UI_SPB>("UI_SPB");
        AddBar<UI_SPB2>("UI_SPB2");
        new GameObject("EndCG").AddComponent<jprw>();
    }

    static void AddAudioManager()
    {
        GameObject go = new GameObject("AudioManager");
        AudioManager manager = go.AddComponent<AudioManager>();
        // The two AudioSources sit on one object, so they are assigned to the fields explicitly
        // rather than found by type.
        manager.audiosource = go.AddComponent<AudioSource>();
        manager.musicSource = go.AddComponent<AudioSource>();
        // Clips are only named placeholders; Describe prints these names, and the lists keep the
        // order given here.
        foreach (string clip in new[] { "select", "hit", "explosion" })
        {
            manager.audios.Add(new AudioClip { name = clip });
        }
        foreach (string clip in new[] { "title", "battle", "death" })
        {
            manager.musics.Add(new AudioClip { name = clip });
        }
    }

    static void AddFighter(int id, Vector3 position, float yaw)
    {
        // Each fighter is a root object at the given position with Model, Explosion and Ball
        // children; the yaw goes on Model, not on the root.
        GameObject go = new GameObject("Youmu" + id);
        go.transform.position = position;
        GameObject model = new GameObject("Model");
        model.transform.parent = go.transform;
        model.transform.eulerAngles = new Vector3(0, yaw, 0);
        GameObject explosion = new GameObject("Explosion");
        explosion.transform.parent = go.transform;
        GameObject ball = new GameObject("Ball");
        ball.transform.parent = go.transform;
        // The ball's material gets an opaque white _TintColor, and BallC is given its own red
        // colour in CR.
        ball.AddComponent<MeshRenderer>().material.SetColor("_TintColor", new Color(1, 1, 1, 1));
        BallC ballC = ball.AddComponent<BallC>();
        ballC.CR = new Color(1, 0.2f, 0.2f, 1);

        YoumuCharacter fighter = go.AddComponent<YoumuCharacter>();
        // PlayerID is the id passed in, which is 1 or 2 as BuildCity calls it.
        fighter.PlayerID = id;
        fighter.model = model.transform;
        fighter.explosion = explosion.AddComponent<ParticleSystem>();
        fighter.ballC = ballC;
    }

    static void AddBar<T>(string name) where T : MonoBehaviour
    {
        GameObject go = new GameObject(name);
        go.AddComponent<Image>();
        go.AddComponent<T>();
    }
}
