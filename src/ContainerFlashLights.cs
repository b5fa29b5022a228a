/*
 * Spawns copies of a flash light template under this object: a starting batch flagged StartExist,
 * then one more each time a random wait between flashLight_minRate and flashLight_maxRate seconds
 * runs out. Point lights are made once at start at random positions.
 */
using UnityEngine;

public class ContainerFlashLights : MonoBehaviour
{
    [SerializeField]
    private GameObject flashLight;
    [SerializeField]
    private GameObject pointLight;
    [SerializeField]
    private float flashLight_minRate;
    [SerializeField]
    private float flashLight_maxRate = 1;
    /// <summary>
    /// Each read draws a new random value.
    /// </summary>
    private float flashLight_randomRate { get { return Random.Range(flashLight_minRate, flashLight_maxRate); } }
    [SerializeField]
    private int flashLight_startCount;
    [SerializeField]
    private int pointLight_count;
    private float _flashLight_rate;
    private float _flashLight_rate_temp;

    void Start()
    {
        for (int i = 0; i < flashLight_startCount; ++i)
            CreateFlashLight().StartExist = true;
        CreatePointLights();
    }

    void Update()
    {
        CreateFlashLights();
    }

    private void CreateFlashLights()
    {
        // A rate of 0 means no wait has been chosen yet, so the first frame picks one.
        if (_flashLight_rate == 0)
            _flashLight_rate = flashLight_randomRate;
        if (_flashLight_rate_temp < _flashLight_rate)
            _flashLight_rate_temp += UnityEngine.Time.deltaTime;
        else
        {
            CreateFlashLight();
            _flashLight_rate = flashLight_randomRate;
            _flashLight_rate_temp = 0;
        }
    }

    private void CreatePointLights()
    {
        for (int i = 0; i < pointLight_count; ++i)
            CreatePointLight();
    }

    private FlashLight CreateFlashLight()
    {
        GameObject newFlash = Instantiate(flashLight) as GameObject;
        // Setting transform.parent keeps the world scale, so the local scale is reset to one
        // afterward.
        newFlash.transform.parent = transform;
        newFlash.transform.localScale = Vector3.one;
        FlashLight flash = newFlash.GetComponent<FlashLight>();
        newFlash.SetActive(true);
        return flash;
    }

    private void CreatePointLight()
    {
        GameObject newPoint = Instantiate(pointLight) as GameObject;
        newPoint.transform.parent = transform;
        // The integer Random.Range excludes its upper bound, so a screen 800 pixels wide gives x
        // from -400 to 399.
        newPoint.transform.localPosition = new Vector3(Random.Range(-UnityEngine.Screen.width / 2, UnityEngine.Screen.width / 2), Random.Range(0, -320));
        newPoint.SetActive(true);
    }
}
