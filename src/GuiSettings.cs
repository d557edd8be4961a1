/*
 * Scene-wide singleton holding popup assets, layout anchors and sound clips, plus static helpers
 * that play those sounds, blur the main camera behind popups, spawn star particles and bend NGUI
 * label vertices. Awake registers the instance and OnDestroy clears it only while it is still the
 * registered one. Static helpers read settings through GetInstance and do nothing when it is null.
 * AddPostEffect and RemovePostEffect work as a pair: the object the first returns is what the
 * second fades out and destroys.
 */
using System;
using System.Linq;
using UnityEngine;

public class GuiSettings : MonoBehaviour
{
    /// <summary>
    /// Holds the last awoken GuiSettings; with two in a scene the later Awake wins.
    /// </summary>
    private static GuiSettings instance;
    
    public const float ShowHideTime = 0.3f;
    public const float ShowHidePosition = -520;
    public const float ShowHidePositionClose = 520;
    public const UITweener.Method OpenMethod = UITweener.Method.BounceIn;
    public const UITweener.Method CloseMethod = UITweener.Method.BounceOut;

    // Шейдер глобального сглаживания
    public Shader postEffectShader;
    /// <summary>
    /// Peak blur size reached by AddPostEffect's fade-in.
    /// </summary>
    public float postEffectStrength = 4;

    // Звуковой сигнал получения звезды
    public AudioClip starReceivedSound;

    // Звуковой сигнал появления попапа
    public AudioClip openPopupSound;

    // Звуковой сигнал исчезновения попапа
    public AudioClip closePopupSound;

    // Цвет подложки под попапами
    public Color BackgroundCloserColor = new Color32(0, 0, 0, 158);

    public Rect PanelBackgroundAnchors;
    public Rect PanelBackgroundBigAnchors;

    public Rect CloseCrossAnchors;
    public Rect CloseCrossBigAnchors;

    public Rect ButtonAnchors;
    public UILabel ButtonDesign;

    public Rect ButtonGreenAnchors;
    public UILabel ButtonGreenDesign;

    public Rect ButtonBigAnchors;
    public UILabel ButtonBigDesign;

    public Rect ButtonRedAnchors;
    public UILabel ButtonRedDesign;

    public Rect HeaderPanelAnchors;
    public Rect HeaderPanelBigAnchors;
    public UILabel HeaderPanelDesign;
    public UILabel HeaderPanelDesign2;

    public Rect HeaderPanelTopAnchors;
    public Rect HeaderPanelBottomAnchors;
    public Rect HeaderPanelPanelBorderAnchors;
    public Rect HeaderPanelPanelBigBorderAnchors;

    public Sprite SalamanderNormal;
    public Sprite SalamanderSad;
    public Sprite SalamanderHappy;

    public GameObject BottomDecorations;
    public ParticleSystem starParticles;

    // Параметры панели
    public int GuiMapWidth = 720;
    public int GuiMapHeight = 1280;
    public UIBasicSprite.Type PanelBorderType = UIBasicSprite.Type.Sliced;
    public UIBasicSprite.AdvancedType PanelBorderCenter = UIBasicSprite.AdvancedType.Sliced;
    public UIBasicSprite.Type PanelBackgroundType = UIBasicSprite.Type.Filled;

    private void Awake()
    {
        SetInstance(this);
    }

    private void OnDestroy()
    {
        // The check stops a destroyed older instance from clearing a newer one.
        if (GetInstance() == this)
            SetInstance(null);
    }

    /// <summary>
    /// Instance method that writes the shared static field, so any GuiSettings object can replace
    /// or clear the global one.
    /// </summary>
    public void SetInstance(GuiSettings inst)
    {
        instance = inst;
    }

    public static GuiSettings GetInstance()
    {
        return instance;
    }

    // Проиграть стандартный звук открытия попапа
    public static void PlayOpenPopupSound()
    {
        // Each play helper returns silently when there is no instance or no clip is assigned.
        if (GetInstance() == null)
            return;
        if (GetInstance().openPopupSound == null)
            return;

        SoundUtils.PlaySound(GetInstance().openPopupSound, 1.0f);
    }

    // Проиграть стандартный звук получения звезды
    public static void PlayStarReceivedSound()
    {
        if (GetInstance() == null)
            return;
        if (GetInstance().starReceivedSound == null)
            return;

        SoundUtils.PlaySound(GetInstance().starReceivedSound, 1.0f);
    }

    // Проиграть стандартный звук закрытия попапа
    public static void PlayClosePopupSound()
    {
        if (GetInstance() == null)
            return;
        if (GetInstance().closePopupSound == null)
            return;

        SoundUtils.PlaySound(GetInstance().closePopupSound, 1.0f);
    }

    public Color GetBackgroundColor()
    {
        return BackgroundCloserColor;
    }

    public static bool HasBackgroundAlphaAnimation()
    {
        return false;
    }

    public static bool HasButtonStartBounceAnimation()
    {
        return true;
    }

    public static bool HasPopupScaleAnimation()
    {
        return false;
    }

    public static bool UpdateButtonScale()
    {
        return false;
    }

    // Применить шейдер глобального сглаживания на камеру
    public static UnityEngine.Object AddPostEffect(UnityEngine.Object postEffectOld)
    {
        float postEffectStrength = 4;

        // Destroys the previous blur first, so repeated calls don't stack Blur components on the
        // camera.
        if (postEffectOld != null)
            Destroy(postEffectOld);

        if (GetInstance() != null && GetInstance().postEffectShader != null)
        {
            postEffectStrength = GetInstance().postEffectStrength;

            GameObject go = null;
            if (Camera.main != null)
                go = Camera.main.gameObject;

            if (go == null)
                return null;

            // The Blur goes on Camera.main's object; without a main camera the method returns
            // null.
            var postEffect = go.AddComponent<Blur>();
            postEffect.blurShader = GetInstance().postEffectShader;

            // blurSize follows the tween factor f over 0.2 s: with strength 4, a factor of 0.5
            // gives 2.
            TweenDelegate.Begin(go, 0.2f, (f, finished) => { postEffect.blurSize = f * postEffectStrength; });

            return postEffect;
        }
        return null;
    }

    // Убрать глобальное сглаживание с камеры
    public static void RemovePostEffect(UnityEngine.Object postEffect)
    {
        if (postEffect != null)
        {
            // Only Blur objects are faded; any other object passed in is ignored.
            var blurEffect = postEffect as Blur;
            if (blurEffect != null)
            {
                var lastStrength = blurEffect.blurSize;
                // A separate helper GameObject hosts the fade tween, so the tween has an owner
                // that outlives the Blur it destroys.
                var go = new GameObject("BlurRemover");

                TweenDelegate.Begin(go, 0.2f, (f2, finished) =>
                {
                    if (blurEffect != null)
                    {
                        var f = 1.0f - f2;
                        // Fade: blurSize = (1 - f2) * lastStrength truncated to int, so
                        // lastStrength 4 at f2 0.6 gives (int)1.6 = 1.
                        blurEffect.blurSize = (int) (f*lastStrength);
                        // On the last step the blur is disabled and both it and the helper object
                        // are destroyed.
                        if (finished)
                        {
                            blurEffect.enabled = false;
                            Destroy(go);
                            Destroy(blurEffect);
                        }
                    }
                    else if (finished)
                    {
                        Destroy(go);
                    }
                });
            }
        }
    }

    public static Vector2[] Makeuv2(BetterList<Vector2> uvs, BetterList<Vector3> verts)
    {
        BetterList<Vector2> newMeshUvs = new BetterList<Vector2>();

        return newMeshUvs.ToArray();
    }

    // Проиграть звук получения звезды и выпустить частицы на иконке
    public static void SpawnStarParticles(GameObject icon)
    {
        // The sound and the particles are independent: a missing particle prefab still lets the
        // sound play.
        PlayStarReceivedSound();
        var settings = GetInstance();
        if (settings != null)
        {
            var particlesPrefab = settings.starParticles;
            if (particlesPrefab != null)
            {
                // Each call instantiates a new particle child under icon and emits a burst of 30.
                var particles = NGUITools.AddChild(icon, particlesPrefab.gameObject).GetComponent<ParticleSystem>();
                particles.Emit(30);
            }
        }
    }

    /// <summary>
    /// Rewrites verts in place; left and right are the text's horizontal bounds, used to map x to
    /// 0..1 in most styles, and None leaves verts unchanged.
    /// </summary>
    public static void ApplyTextDeformation(BetterList<Vector3> verts, float left, float right, 
        UILabel.DeformationStyle deformationStyle, float deformationValue, string text)
    {
        switch (deformationStyle)
        {
            case UILabel.DeformationStyle.None:
                break;

            case UILabel.DeformationStyle.Radial:
                ApplyTextRadialDeformation(verts, deformationValue, left, right);
                break;

            case UILabel.DeformationStyle.RadialPlain:
                ApplyTextRadialPlainDeformation(verts, deformationValue, left, right);
                break;

            case UILabel.DeformationStyle.Wave:
                ApplyTextWaveDeformation(verts, deformationValue, left, right);
                break;

            case UILabel.DeformationStyle.Sin:
                ApplyTextSinDeformation(verts, deformationValue, left, right);
                break;

            case UILabel.DeformationStyle.Vertical:
                ApplyTextVerticalDeformation(verts, deformationValue, left, right);
                break;

            case UILabel.DeformationStyle.Squeez:
                ApplyTextSqueezDeformation(verts, deformationValue, left, right);
                break;

            case UILabel.DeformationStyle.RandomRotate:
                ApplyTextRandomRotateDeformation(verts, deformationValue, left, right, text);
                break;
        }
    }

    private static void ApplyTextWaveDeformation(BetterList<Vector3> verts, float deformationValue, float left, float right)
    {
        var count = 0;
        foreach (var vert in verts)
        {
            // i is the vertex's x mapped to 0 at left and 1 at right; sin * cos equals sin(2πi)/2,
            // so the line peaks at deformationValue/2 at i = 0.25 and dips to the negative of that
            // at 0.75.
            var i = (vert.x - left)/(right - left);
            verts[count] = new Vector3(vert.x, vert.y + deformationValue*Mathf.Sin(i*Mathf.PI)*Mathf.Cos(i*Mathf.PI), vert.z);
            count++;
        }
    }

    private static void ApplyTextSinDeformation(BetterList<Vector3> verts, float deformationValue, float left, float right)
    {
        var count = 0;
        foreach (var vert in verts)
        {
            var i = (vert.x - left)/(right - left);
            // Arch: the offset is zero at both ends and the full deformationValue at the centre.
            verts[count] = new Vector3(vert.x, vert.y + deformationValue*Mathf.Sin(i*Mathf.PI), vert.z);
            count++;
        }
    }

    private static void ApplyTextSqueezDeformation(BetterList<Vector3> verts, float deformationValue, float left, float right)
    {
        var count = 0;
        foreach (var vert in verts)
        {
            // The offset uses the vertex counter rather than x, so neighbouring vertices jitter by
            // deformationValue * sin(count).
            verts[count] = new Vector3(vert.x, vert.y + deformationValue*Mathf.Sin(count), vert.z);
            count++;
        }
    }

    /// <summary>
    /// Lays the text along a circular arc: degree is the half-angle, R is the radius whose chord
    /// equals the width, and centre c sits R below the midline; degree 30 gives sin = 0.5, so R
    /// equals the width. Each glyph quad is moved onto the arc and turned to its tangent.
    /// </summary>
    private static void ApplyTextRadialDeformation(BetterList<Vector3> verts, float degree, float left, float right)
    {
        var width = right - left;

        if (Math.Abs(degree) < 0.0001f)
            return;

        var angle = degree/180.0f*Mathf.PI;
        var R = width/2.0f/Mathf.Sin(angle);

        var c = new Vector3((right + left)/2.0f, -R, 0);

        var fixedPosition = new Vector3();
        // Steps in fours, so each glyph's four vertices must be consecutive and verts.size a
        // multiple of 4.
        for (var i = 0; i < verts.size; i += 4)
        {
            var c1 = verts[i];
            var c2 = verts[i + 1];
            var c3 = verts[i + 2];
            var c4 = verts[i + 3];

            var p = new Vector3((c1.x + c2.x + c3.x + c4.x)/4.0f, 0);
            // di sweeps from 90° + angle at the left edge to 90° - angle at the right, putting the
            // middle glyph at the top of the arc.
            var di = Mathf.Lerp(Mathf.PI/2.0f + angle, Mathf.PI/2.0f - angle, (p.x - left)/width);

            var point = new Vector3(c.x + Mathf.Cos(di)*R, Mathf.Sin(di)*R);

            var offset = point - p;

            // The first glyph's offset is stored and its y subtracted from every glyph, so the
            // first glyph keeps its height and the rest move relative to it.
            if (i == 0)
                fixedPosition = offset;

            offset = offset + new Vector3(0, -fixedPosition.y, 0);

            for (var j = 0; j < 4; j++)
            {
                var v = verts[i + j] - p;
                var startAngle = Mathf.Atan2(v.y, v.x);
                // Rotates each corner about the glyph centre by di - 90°, which is zero at the top
                // of the arc; the rebuilt vertices get z = 0.
                var rotateAngle = startAngle + di - Mathf.PI/2.0f;
                verts[i + j] = p + new Vector3(Mathf.Cos(rotateAngle)*v.magnitude, Mathf.Sin(rotateAngle)*v.magnitude) +
                               offset;
            }
        }
    }

    /// <summary>
    /// Tilts each glyph by an angle within ±degree derived from the characters, so the same text
    /// always gets the same tilts; text needs at least one character per quad.
    /// </summary>
    private static void ApplyTextRandomRotateDeformation(BetterList<Vector3> verts, float degree, float left, float right, string text)
    {

        if (Math.Abs(degree) < 0.0001f)
            return;

        var angle = degree/180.0f*Mathf.PI;
        var prevRandom = 0f;
        for (var i = 0; i < verts.size; i += 4)
        {
            var c1 = verts[i];
            var c2 = verts[i + 1];
            var c3 = verts[i + 2];
            var c4 = verts[i + 3];

            var p = (c1 + c2 + c3 + c4)/4.0f;

            // Chains each character code with the previous value and keeps the fractional part;
            // for code 65 from zero: 65/255 * 1.997 ≈ 0.509, giving di ≈ 0.018 * angle.
            var val = (prevRandom + text[i/4]/255f) * 1.997f;
            prevRandom = val - (float)Math.Floor(val);
            var di = (prevRandom * 2 - 1f) * angle;

            // Each corner turns about the glyph centre by di, and only x and y are set, so z
            // becomes 0.
            for (var j = 0; j < 4; j++)
            {
                var v = verts[i + j] - p;
                var startAngle = Mathf.Atan2(v.y, v.x);
                var rotateAngle = startAngle + di;
                verts[i + j] = p + new Vector3(Mathf.Cos(rotateAngle) * v.magnitude, Mathf.Sin(rotateAngle) * v.magnitude);
            }
        }
    }

    private static void ApplyTextRadialPlainDeformation(BetterList<Vector3> verts, float dagree, float left, float right)
    {
        var count = 0;
        foreach (var vert in verts)
        {
            var i = (vert.x - left)/(right - left);
            // The left end shifts left by dagree, the right end right by dagree, and the centre
            // rises by dagree.
            verts[count] = new Vector3(vert.x - dagree*Mathf.Cos(i*Mathf.PI), vert.y + dagree*Mathf.Sin(i*Mathf.PI),
                vert.z);
            count++;
        }
    }

    private static void ApplyTextVerticalDeformation(BetterList<Vector3> verts, float dagree, float left, float right)
    {
        var count = 0;
        foreach (var vert in verts)
        {
            var i = (vert.x - left)/(right - left);
            // Linear slope: the left edge drops by dagree/2, the right edge rises by dagree/2 and
            // the centre stays put.
            verts[count] = new Vector3(vert.x, vert.y + dagree*(i - 0.5f), vert.z);
            count++;
        }
    }
}
