/*
 * Cycles rail colours from blue to red to green and back to blue. One coroutine steps the shared
 * r, g and b values by 0.02 every 0.1 s, and another copies them into the first six renderers'
 * materials every 0.1 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class RailColorControl : MonoBehaviour
{
    public MeshRenderer[] _renderer;


    float r;
    float g;
    float b;

    private void Start()
    {
        r = 0.0f;
        g = 0.0f;
        b = 1.0f;
        for (int i=0;i<_renderer.Length;i++)
        {
            _renderer[i].material.color = Color.blue;
        }

        StartCoroutine("ColorChange");
        StartCoroutine("ColorUpdate");
    }
    /// <summary>
    /// Each phase takes 50 steps of 0.02, so one channel fades from 1 to 0 while another rises from
    /// 0 to 1 over 5 s. A full cycle takes 15 s.
    /// </summary>
    IEnumerator ColorChange()//레일 점점 색변경
    {
        while (true)
        {
            for(int i = 0; i < 50; i++)
            {
                r += 0.02f;
                b -= 0.02f;

                yield return new WaitForSeconds(0.1f);
            }
            for (int i = 0; i < 50; i++)
            {
                g += 0.02f;
                r -= 0.02f;

                yield return new WaitForSeconds(0.1f);
            }
            for (int i = 0; i < 50; i++)
            {
                b += 0.02f;
                g -= 0.02f;

                yield return new WaitForSeconds(0.1f);
            }
        }
        
    }
    IEnumerator ColorUpdate()
    {
        while (true)
        {
            // Uses a fixed count of six, so _renderer must hold at least six entries.
            for (int i = 0; i < 6; i++)
            {
                _renderer[i].material.color = new Color(r, g, b);
            }
            yield return new WaitForSeconds(0.1f);
        }
    }
}
