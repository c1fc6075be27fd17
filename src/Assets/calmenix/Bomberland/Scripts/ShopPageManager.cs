/*
 * Shows one shop page at a time inside a ScrollRect. Awake records each direct child as a page, so
 * page indices follow hierarchy order. A page is chosen either by number, which first hides every
 * page, or by a category toggle whose Id serves as the index. In both cases the page becomes the
 * scroll content and is remembered as current. While enabled, the manager listens to
 * ShopCategoryButton toggles, and it opens on page 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopPageManager : MonoBehaviour
{
    public ShopToggleGroup ShopGroup;

    private List<RectTransform> _pages;
    private ScrollRect _scrollRect;
    private GameObject _currentPage;

    private void Awake()
    {
        _pages = new List<RectTransform>();
        // Index i is the i-th child; SetPage needs at least four children to serve indices up to
        // 3.
        foreach (Transform child in transform)
            _pages.Add(child.GetComponent<RectTransform>());
        _scrollRect = GetComponent<ScrollRect>();
    }

    // Use this for initialization
    private void Start()
    {
    }

    private void OnEnable()
    {
        ShopCategoryButton.OnButtonToggle += HandleToggle;
        SetPage(1);

        // Any exception from syncing the category group is swallowed, so page 1 still shows even
        // if ShopGroup is missing.
        try
        {
            ShopGroup.SetPage(1);
        }
        catch (System.Exception) { }
    }

    private void OnDisable()
    {
        ShopCategoryButton.OnButtonToggle -= HandleToggle;
    }

    private void HandleToggle(IToggable toggable)
    {
        // Only the remembered page is hidden here, so a page must already have been set; OnEnable
        // ensures that.
        _currentPage.SetActive(false);
        SetPage(toggable);
    }

    public void SetPage(IToggable toggable)
    {
        // Ids outside 0 to 3 match no case and change nothing here.
        switch (toggable.Id)
        {
            case 0:
                _scrollRect.content = _pages[0];
                _currentPage = _pages[0].gameObject;
                _currentPage.SetActive(true);
                break;
            case 1:
                _scrollRect.content = _pages[1];
                _currentPage = _pages[1].gameObject;
                _currentPage.SetActive(true);
                break;
            case 2:
                _scrollRect.content = _pages[2];
                _currentPage = _pages[2].gameObject;
                _currentPage.SetActive(true);
                break;
            case 3:
                _scrollRect.content = _pages[3];
                _currentPage = _pages[3].gameObject;
                _currentPage.SetActive(true);
                break;
        }
    }

    public void DisablePages()
    {
        foreach (var page in _pages)
            page.gameObject.SetActive(false);
    }

    public void SetPage(int page)
    {
        DisablePages();
        switch (page)
        {
            case 0:
                _scrollRect.content = _pages[0];
                _currentPage = _pages[0].gameObject;
                _currentPage.SetActive(true);
                break;
            case 1:
                _scrollRect.content = _pages[1];
                _currentPage = _pages[1].gameObject;
                _currentPage.SetActive(true);
                break;
            case 2:
                _scrollRect.content = _pages[2];
                _currentPage = _pages[2].gameObject;
                _currentPage.SetActive(true);
                break;
            case 3:
                _scrollRect.content = _pages[3];
                _currentPage = _pages[3].gameObject;
                _currentPage.SetActive(true);
                break;
        }
    }
}
