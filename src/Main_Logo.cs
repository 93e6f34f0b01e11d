/*
 * Shows the logo scene, then a coroutine started in Start waits two seconds and opens the loading
 * scene; Instance is set in Awake.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Main_Logo : MonoBehaviour
{
    public static  Main_Logo      Instance;
    public         Image          m_imaLogo;

    void Awake()
    {
        Instance = this;     
    }

    void Start()
    {         
        StartCoroutine(IE_Wait());
    }

    private IEnumerator IE_Wait()
    {
        yield return new WaitForSeconds(2.0f);
        TheStringDefine.OpenScene_Loading();       
    }  
}
