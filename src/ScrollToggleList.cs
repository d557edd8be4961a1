using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows its pages one at a time; the next button moves on, past the last page onFinished runs.
/// </summary>
public class ScrollToggleList : MonoBehaviour
{
    public GameObject nextButton;
    public Action onFinished;
    readonly List<GameObject> pages = new List<GameObject>();
    int current;

    void Start()
    {
        UIEventListener.Get(nextButton).onClick = go => Next();
    }

    public void Add(List<GameObject> list)
    {
        pages.AddRange(list);
        Show();
    }

    void Next()
    {
        current++;
        if (current < pages.Count)
        {
            Show();
        }
        else if (onFinished != null)
        {
            onFinished();
        }
    }

    void Show()
    {
        for (int i = 0; i < pages.Count; i++)
        {
            NGUITools.SetActive(pages[i], i == current);
        }
    }
}
