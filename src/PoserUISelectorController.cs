/*
 * Keeps a grid of model and prop tabs, tracks which one is selected, and fills the panel that
 * shows the selection's name and toggles. AddIcon creates tabs, and DeleteIcon or removeAll
 * removes them. myChildren is a cached array read from the grid: it is refreshed straight away
 * after an add, but only on the next LateUpdate after a removal. Category 0 means a model and any
 * other category means a prop, and clicks are passed on to poserMainManager.instance as model or
 * prop selections.
 */
using UnityEngine;

public class PoserUISelectorController : MonoBehaviour
{
    public UIGrid myGrid;
    /// <summary>
    /// Snapshot of the grid's tab components. Slots nulled by removals stay in the array until the
    /// deferred refresh, which is why each loop skips nulls.
    /// </summary>
    public poserTabElementController[] myChildren;

    private int curSelectedCategory = -1;
    private int curSelectedUniqID = -1;

    public GameObject curSelectInfo;
    public UILabel labelSelectModelName;
    public GameObject prefabElement;

    public poserToggleButtonController toggleButtonVisible;
    public poserToggleButtonController toggleHairPhysics;

    public UISprite spriteBackgroundScrollView;
    public UISprite spriteNameTagIcon;
    public UISprite spriteNameTagColorBackground;

    /// <summary>
    /// With no tabs at start, the name panel and scroll background are hidden until ShowName shows
    /// them again.
    /// </summary>
    void Start()
    {
        RefreshMyChild();
        if(myChildren.Length==0)
        {
            curSelectInfo.SetActive(false);
            if (spriteBackgroundScrollView != null)
            {
                spriteBackgroundScrollView.enabled = false;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Set by removals so the grid is re-read and repositioned in LateUpdate. Unity destroys
    /// objects at the end of the frame, so reading the children right after Destroy would still
    /// find the removed tabs.
    /// </summary>
    private bool reserveRefreshChild = false;
    public void LateUpdate()
    {
        if(reserveRefreshChild)
        {
            reserveRefreshChild = false;
            RefreshMyChild();
            myGrid.Reposition();
        }
    }

    public void RefreshMyChild()
    {
        myChildren = myGrid.GetComponentsInChildren<poserTabElementController>();
    }

    public void AddIcon(int _category, int _type, int _uniqueID)
    {
        // The new tab is parented under the grid at unit scale. The grid is then laid out and the
        // cache re-read so it includes the new tab.
        GameObject newElement = (GameObject)Instantiate(prefabElement);
        newElement.transform.parent = myGrid.transform;
        newElement.transform.localScale = Vector3.one;
        newElement.transform.position = Vector3.zero;

        newElement.GetComponent<poserTabElementController>().Init(this, _category, _type, _uniqueID);
        myGrid.Reposition();
        RefreshMyChild();

        // Only the first tab added gets focus automatically; later ones leave the current focus as
        // it is.
        if (myChildren.Length == 1)
        {
            ChangeFocus(_category, _uniqueID);
        }
    }

    /// <summary>
    /// Re-inits the first model tab with this ID so it shows the new model type. Prop tabs and IDs
    /// with no match are left as they are.
    /// </summary>
    public void RefreshModelType(int _uniqueID, int _type)
    {
        for (int i = 0; i < myChildren.Length; i++)
        {
            if (myChildren[i] != null && myChildren[i].uniqueID == _uniqueID && myChildren[i].Category == 0)
            {
                myChildren[i].Init(this, 0, _type, _uniqueID);
                break;
            }
        }
    }

    public void ShowName(int _category, int _uniqueID)
    {
        if (curSelectInfo.activeSelf == false)
        {
            curSelectInfo.SetActive(true);
            if (spriteBackgroundScrollView != null)
            {
                spriteBackgroundScrollView.enabled = true;
            }
        }
        curSelectedCategory = _category;
        curSelectedUniqID = _uniqueID;

        if (_category == 0)
        {
            spriteNameTagIcon.spriteName = "Img_PoserUI_Icon_ModelSelected01";
            spriteNameTagIcon.MakePixelPerfect();
            spriteNameTagColorBackground.spriteName = "Img_PoserUI_ModelSelected_background01";

            // The model's name comes from its type: the ID maps to a model type, which maps to a
            // name index for PoserFixedString.
            int modelType = poserMainManager.instance.GetModelType(_uniqueID);
            int modelTypeNameIndex = poserMainManager.instance.GetModelNameIndex(modelType);

            labelSelectModelName.gameObject.GetComponent<PoserFixedString>().SetText(modelTypeNameIndex);


            int hairPhysicsStatus = poserMainManager.instance.GetModelHairPhysicsStatus(_uniqueID);
            toggleHairPhysics.gameObject.SetActive(true);
            // A hair physics status of -1 hides the toggle, 0 shows it off, and any other value
            // shows it on.
            if (hairPhysicsStatus == -1)
            {
                toggleHairPhysics.gameObject.SetActive(false);
            }
            else if (hairPhysicsStatus == 0)
            {
                toggleHairPhysics.SetToggle_Force(false);
            }
            else
            {
                toggleHairPhysics.SetToggle_Force(true);
            }

            bool bVisible = poserMainManager.instance.GetModelVisibleStatus(_uniqueID);
            toggleButtonVisible.SetToggle_Force(bVisible);

        }
        else
        {
            spriteNameTagIcon.spriteName = "Img_PoserUI_Icon_Objects";
            spriteNameTagIcon.MakePixelPerfect();
            spriteNameTagColorBackground.spriteName = "Img_PoserUI_ModelSelected_background03";

            // Every prop shows the same fixed string and gets no hair physics toggle.
            labelSelectModelName.gameObject.GetComponent<PoserFixedString>().SetText(168);

            toggleHairPhysics.gameObject.SetActive(false);
            bool modelVisible = poserMainManager.instance.GetPropVisibleStatus(_uniqueID);
            toggleButtonVisible.SetToggle_Force(modelVisible);
        }    
    }

    /// <summary>
    /// The toggle flips first and then its new isOn value is sent, so the manager receives the
    /// state the button now shows. OnClickVisibleModel uses the same order.
    /// </summary>
    public void OnClickPhysicsHair()
    {
        toggleHairPhysics.SetToggle();
        poserMainManager.instance.SetPhysicsHair(toggleHairPhysics.isOn);
    }

    public void OnClickVisibleModel()
    {
        toggleButtonVisible.SetToggle();
        poserMainManager.instance.SetVisibleModel(toggleButtonVisible.isOn);
    }

    /// <summary>
    /// Destroys the tabs and nulls their slots; the array keeps its length until LateUpdate
    /// refreshes it.
    /// </summary>
    public void removeAll()
    {
        for (int i=0;i< myChildren.Length; i++)
        {
            if (myChildren[i] == null)
                continue;
            Destroy(myChildren[i].gameObject);
            myChildren[i] = null;
        }
        reserveRefreshChild = true;
    }

    /// <summary>
    /// Removes at most one tab, and it must match both category and ID, so a tab with the same ID
    /// in another category is kept.
    /// </summary>
    public void DeleteIcon(int _category, int _uniqueID)
    {
        for (int i = 0; i < myChildren.Length; i++)
        {
            if (myChildren[i] != null && myChildren[i].uniqueID == _uniqueID && myChildren[i].Category == _category)
            {
                Destroy(myChildren[i].gameObject);
                myChildren[i] = null;
                break;
            }
        }

        reserveRefreshChild = true;
    }

    /// <summary>
    /// Single click updates the panel and focus, then notifies the manager with false as the second
    /// argument. OnDoubleClickElement differs only in passing true.
    /// </summary>
    public void OnClickElement(int _category, int _uniqueID)
    {
        ShowName(_category, _uniqueID);
        ChangeFocus(_category, _uniqueID);
        if(_category==0)
            poserMainManager.instance.SetSelectModel(_uniqueID, false, true);
        else
            poserMainManager.instance.SetSelectProp(_uniqueID, false, true);
    }

    /// <summary>
    /// Updates focus and the panel only, without notifying poserMainManager.
    /// </summary>
    public void SetSelect(int _category, int _uniqueID)
    {   
        ChangeFocus(_category, _uniqueID);
        ShowName(_category, _uniqueID);
    }

    /// <summary>
    /// Focuses the tab that matches both category and ID and unfocuses all the others. The
    /// selection is recorded even when no tab matches.
    /// </summary>
    public void ChangeFocus(int _category, int _uniqueID)
    {
        for (int i = 0; i < myChildren.Length; i++)
        {
            if (myChildren[i] == null)
                continue;
            if (myChildren[i].uniqueID == _uniqueID && myChildren[i].Category == _category)
            {
                myChildren[i].SetFocus(true);
            }
            else
            {
                myChildren[i].SetFocus(false);
                
            }
        }
        curSelectedCategory = _category;
        curSelectedUniqID = _uniqueID;
    }
    public void OnDoubleClickElement(int _category, int _uniqueID)
    {
        ShowName(_category, _uniqueID);
        ChangeFocus(_category, _uniqueID);

        if (_category == 0)
            poserMainManager.instance.SetSelectModel(_uniqueID, true, true);
        else
            poserMainManager.instance.SetSelectProp(_uniqueID, true, true);
        
    }

    public int GetSelectedCategory()
    {
        return curSelectedCategory;
    }

    public int GetSElectedUniqueID()
    {
        return curSelectedUniqID;
    }
}
