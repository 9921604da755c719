/*
 * Builds a paged level-selection layout at Init by instantiating maxButtons buttons from a prefab
 * and splitting them into grids of maxButtonsPerLine × maxLine cells inside the scroll view. Each
 * grid is placed one screen width further right and gets a matching page-dot toggle. buttonGrids
 * and pageDots are appended together, so a grid's index in buttonGrids is also its dot's index,
 * and the centering callback relies on this to light the dot of the centred page. Subclasses read
 * the public buttons list to fill in each button.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelSelectorPanelBase : GUIPanelBase
{
    public UIPanel scrollViewPanel;

    public GameObject pageDotsParentGO;
    public GameObject levelButtonPrefab;
    public GameObject pageDotPrefab;

    public int cellWIdth = 200;
    public int maxButtons = 1;
    public int maxButtonsPerLine = 1;
    public int maxLine = 1;

    private List<UIToggle> pageDots = new List<UIToggle>();
    private List<GameObject> buttonGrids = new List<GameObject>();
    [System.NonSerialized]
    public List<GameObject> buttons = new List<GameObject>();

    public override void Init()
    {
        // The callback is hooked before any grid exists; it finds the centred object by looking it
        // up in buttonGrids, so it only matches once CreateButtons has added the grids.
        scrollViewPanel.GetComponent<UICenterOnChild>().onCenter = CenteringStarted;
        CreateButtons();
    }
    #region UICenterOnChild Callbacks
    private void CenteringFinished()
    {
        int gridIndex = buttonGrids.IndexOf(scrollViewPanel.GetComponent<UICenterOnChild>().centeredObject);
        pageDots[gridIndex].value = true;
    }

    private void CenteringStarted(GameObject centeredObject)
    {
        // IndexOf on the centred grid is also the position of its dot, because CreateButtonGrid
        // and CreatePageDot are always called in pairs with the same index.
        int gridIndex = buttonGrids.IndexOf(scrollViewPanel.GetComponent<UICenterOnChild>().centeredObject);
        pageDots[gridIndex].value = true;
    }
    #endregion UICenterOnChild Callbacks

    private GameObject CreateButtonGrid(int gridIndex)
    {
        GameObject gridGO = new GameObject(string.Format("Button Grid {0:00}", gridIndex));
        buttonGrids.Add(gridGO);

        UIGrid grid = gridGO.AddComponent<UIGrid>();
        grid.cellWidth = cellWIdth;
        grid.maxPerLine = maxButtonsPerLine;
        grid.pivot = UIWidget.Pivot.Center;

        gridGO.transform.parent = scrollViewPanel.cachedTransform;
        gridGO.transform.localScale = Vector3.one;
        // Each page is offset by a whole screen width, so on a 1024-wide screen page 2 sits at x =
        // 2048, and the pages lie side by side for the scroll view to centre one at a time.
        gridGO.transform.localPosition = new Vector3(gridIndex * Screen.width, 0, 0);
        gridGO.layer = scrollViewPanel.gameObject.layer;

        return gridGO;
    }

    private GameObject CreatePageDot(int pageDotindex)
    {
        GameObject pageDot = NGUITools.AddChild(pageDotsParentGO, pageDotPrefab);
        pageDot.name = string.Format("Page Dot {0:00}", pageDotindex);
        pageDot.transform.localScale = Vector3.one;
        pageDots.Add(pageDot.GetComponent<UIToggle>());

        return pageDot;
    }

    private void CreateButtons()
    {
        int buttonCount = 0;
        int currentGridIndex = 0;
        int currentGridCount = 0;

        // The first grid and dot are created before the loop, so even with maxButtons of 0 there
        // is one page.
        GameObject currentGridGO = CreateButtonGrid(currentGridIndex);
        GameObject currentPageDot = CreatePageDot(currentGridIndex);
        // The first dot starts switched on because the first page is the one shown initially.
        currentPageDot.GetComponent<UIToggle>().value = true;
        currentGridIndex++;

        while (buttonCount < maxButtons)
        {
            GameObject button = NGUITools.AddChild(currentGridGO, levelButtonPrefab);
            button.transform.localScale = Vector3.one;
            buttons.Add(button);

            currentGridCount++;
            buttonCount++;

            // A new grid opens only when the current one is full and buttons remain, so there is
            // never an empty trailing page. For example, 20 buttons with 3 per line and 2 lines
            // give pages of 6, 6, 6 and 2.
            if (currentGridCount == (maxButtonsPerLine * maxLine) && buttonCount < maxButtons)
            {
                currentGridGO = CreateButtonGrid(currentGridIndex);
                currentPageDot = CreatePageDot(currentGridIndex);

                currentGridIndex++;
                currentGridCount = 0;
            }
        }

        // With a single page the dots carry no information, so the whole dot row is hidden.
        if(buttonGrids.Count < 2)
        {
            pageDotsParentGO.SetActive(false);
        }
    }
}
