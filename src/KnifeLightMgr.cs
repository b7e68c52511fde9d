/*
 * Lets the user tune a colored trail and an optional second trail through sliders and a toggle,
 * keeping each setting in PlayerPrefs. Each property setter pushes its value to its slider or
 * toggle, its label, the trails and storage in one step. Start first restores saved values through
 * those setters and only then wires the UI events back to them. Each frame, Update moves the point
 * object to where the mouse ray hits a collider.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// PlayerPrefs keys for the five saved settings.
/// </summary>
public struct SaveName
{
    public const string Red = "Red";
    public const string Green = "Green";
    public const string Blue = "Blue";
    public const string TrailTime = "TrailTime";
    public const string IsHeatWave = "IsHeatWave";
}

public class KnifeLightMgr : MonoBehaviour
{
    public GameObject point;

    public TrailRenderer trailHeatWave;
    public TrailRenderer trailKnifeLight;

    public Slider sliderRed;
    public Text   textRed;
    public Slider sliderGreen;
    public Text   textGreen;
    public Slider sliderBlue;
    public Text   textBlue;
    public Slider sliderTrailTime;
    public Text   textTrailTime;
    public Toggle toggleIsHeatWave;

    public Image    imageColor;
    public Button   btnMenu;
    public Button   btnClose;
    public GameObject panelMenu;

    Ray ray;
    RaycastHit hit;

    #region 数据更新等
    /// <summary>
    /// These defaults match the fallbacks in LoadSavedData.
    /// </summary>
    int red       = 51;
    int green     = 51;
    int blue      = 51;
    int trailTime = 33;
    bool isHeatWave = true;

    public int Red
    {
        get { return red; }
        // Setting this from code also moves the slider, so the UI and the stored value stay in
        // step.
        set
        {
            red = value;
            sliderRed.value = red;
            textRed.text = red.ToString();
            PlayerPrefs.SetInt(SaveName.Red, red);
            SetTrailColor();
        }
    }

    public int Green
    {
        get { return green; }
        set
        {
            green = value;
            sliderGreen.value = green;
            textGreen.text = green.ToString();
            PlayerPrefs.SetInt(SaveName.Green, green);
            SetTrailColor();
        }
    }

    public int Blue
    {
        get { return blue; }
        set
        {
            blue = value;
            sliderBlue.value = blue;
            textBlue.text = blue.ToString();
            PlayerPrefs.SetInt(SaveName.Blue, blue);
            SetTrailColor();
        }
    }

    public int TrailTime
    {
        get { return trailTime; }
        set
        {
            trailTime = value;
            sliderTrailTime.value = trailTime;
            textTrailTime.text = trailTime.ToString();
            // Stored as hundredths of a second, so 33 gives a trail time of 0.33.
            trailHeatWave.time = trailTime / 100.0f;
            trailKnifeLight.time = trailTime / 100.0f;
            PlayerPrefs.SetInt(SaveName.TrailTime, trailTime);
        }
    }

    public bool IsHeatWave
    {
        get { return isHeatWave; }
        set
        {
            isHeatWave = value;
            toggleIsHeatWave.isOn = isHeatWave;
            trailHeatWave.gameObject.SetActive(isHeatWave);
            // PlayerPrefs has no bool type, so this is stored as 1 or 0.
            PlayerPrefs.SetInt(SaveName.IsHeatWave, isHeatWave ? 1 : 0);
        }
    }
    #endregion

    // Start is called before the first frame update
    void Start()
    {
        // Restores values before any listeners exist, so setting the sliders here does not call
        // back into the setters.
        LoadSavedData();
        #region 数据更新等
        // The cast truncates the slider's float, so 12.7 becomes 12.
        sliderRed.onValueChanged.AddListener((p) => { Red = (int)p; });
        sliderGreen.onValueChanged.AddListener((p) => { Green = (int)p; });
        sliderBlue.onValueChanged.AddListener((p) => { Blue = (int)p; });
        sliderTrailTime.onValueChanged.AddListener((p) => { TrailTime = (int)p; });
        toggleIsHeatWave.onValueChanged.AddListener((p) => { IsHeatWave = p; });

        // The menu button opens or closes the panel, while the close button only hides it.
        btnMenu.onClick.AddListener(() => { panelMenu.SetActive(!panelMenu.activeSelf); });
        btnClose.onClick.AddListener(() => { panelMenu.SetActive(false); });
        #endregion
    }

    #region 加载保存的数据
    void LoadSavedData()
    {
        Red       = PlayerPrefs.GetInt(SaveName.Red, 51);
        Green     = PlayerPrefs.GetInt(SaveName.Green, 51);
        Blue      = PlayerPrefs.GetInt(SaveName.Blue, 51);
        TrailTime = PlayerPrefs.GetInt(SaveName.TrailTime, 33);
        IsHeatWave = PlayerPrefs.GetInt(SaveName.IsHeatWave, 1) == 1;
    }
    #endregion

    void SetTrailColor()
    {
        // Maps 0–255 to 0–1, so the default 51 gives 0.2 per channel.
        Color c = new Color(Red / 255.0f, Green / 255.0f, Blue / 255.0f);
        imageColor.color = c;
        // sharedMaterial changes the material every renderer using it shares.
        trailKnifeLight.sharedMaterial.SetColor("_Color", c);
    }

    // Update is called once per frame
    void Update()
    {
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        Physics.Raycast(ray, out hit);
        // The point stays where it was when the ray hits nothing.
        if(hit.collider != null)
        {
            // Moves the point 0.1 units along negative z from the hit surface.
            point.transform.position = hit.point + Vector3.back * 0.1f;
        }
    }
}
