/*
 * Builds a tower of randomly chosen, randomly rotated modules stacked along the y axis and then
 * places a top piece, but only when the active scene is FinalScene. The tower size is stored in
 * PlayerPrefs under moduleCount and shown on a slider. The slider can change it, and so can
 * ToSkip, which raises it by one and wraps back to 1 at 8.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class LevelGeneration : MonoBehaviour
{
    public float bottomOffset,topOffset, offset;
    private float currentOffset;
    public int moduleCount;
    private int currentModuleCount;
    public GameObject[] modules;
    public GameObject top;

    public Slider slider;
    public Text sliderText;

    /// <summary>
    /// Each axis draws one of these angles, so every rotation is a multiple of 90 degrees.
    /// </summary>
    private int[] angles = new int[] { 0, 90, 180, 360, -360, -180, -90 };

    void Start()
    {
        moduleCount = PlayerPrefs.GetInt("moduleCount",1);
        slider.value = moduleCount;
        sliderText.text = slider.value.ToString();
        Debug.Log(moduleCount);
        Scene scene = SceneManager.GetActiveScene();
        if (scene.name == "FinalScene")
        {
            StartCoroutine(MakeLevel());
        }
    }

    void CreateLevel()
    {
        // Module n sits at y = (n-1)*offset + topOffset + bottomOffset. With bottomOffset 1,
        // topOffset 2, offset 3 and moduleCount 2, the modules go to y = 3 and y = 6, and PutTop
        // then places the top at 6 + 1 = 7.
        Instantiate(modules[Random.Range(0, modules.Length)], new Vector3(0,
            currentOffset + topOffset + bottomOffset, 0),
            Quaternion.Euler(new Vector3(angles[Random.Range(0, angles.Length)],
                angles[Random.Range(0, angles.Length)], angles[Random.Range(0, angles.Length)])));
        currentOffset += offset;
    }

    void PutTop()
    {
        Instantiate(top, new Vector3(0, currentOffset +bottomOffset, 0), Quaternion.identity);
    }

    IEnumerator MakeLevel()
    {
        // One module is placed per frame. The count rises before the check, so at least one module
        // is built even when moduleCount is 0 or less.
        currentModuleCount++;
        CreateLevel();
        yield return null;
        if(currentModuleCount < moduleCount)
        {
            StartCoroutine(MakeLevel());
        }
        else
        {
            PutTop();
        }
        
    }
    public void SetModuleSize()
    {
        PlayerPrefs.SetInt("moduleCount", (int)slider.value);
        sliderText.text = slider.value.ToString();
    }
        public void Home()
    {
        SceneManager.LoadScene(0);
    }
    public static bool IsToSkip = false;
    public void SkipBtn()
    {
        SDKManager.Instance.MakeToast("暂无广告!!!");
        IsToSkip = true;
    }
    public void ToSkip()
    {
        SetModuleSize(PlayerPrefs.GetInt("moduleCount",1)+1);
        Debug.Log(PlayerPrefs.GetInt("moduleCount"));
        SceneManager.LoadScene(1);
    }
    public void SetModuleSize(int val)
    {
        if (val >= 8)
            PlayerPrefs.SetInt("moduleCount", 1);
        else
        {
            PlayerPrefs.SetInt("moduleCount", val);
        }
    }
}
