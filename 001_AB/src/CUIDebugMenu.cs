/*
 * Builds a popup menu from a map of label to action. Create fills the UIPopupList with the map's
 * keys in the order the dictionary enumerates them, keeps the map, sets the position, and
 * registers OnValueChangeFunc on the change event. When a value is picked, the action stored under
 * that label runs. The popup component is fetched from the same GameObject on first use.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CUIDebugMenu : MonoBehaviour
{
    UIPopupList _uiList = null;
    Dictionary<string, Action> itemFuncs;
    private UIPopupList uiList
    {
        get
        {
            // Cached after the first lookup. If the GameObject has no UIPopupList it stays null,
            // and Create then throws.
            if (_uiList == null)
            {
                _uiList = gameObject.GetComponent<UIPopupList>();
            }
            return _uiList;
        }
    }

    // Use this for initialization
    void Aeake()
    {

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClickFunc()
    {
    }

    public void OnValueChangeFunc()
    {
        // itemFuncs is null until Create runs, so a change before that throws. A value with no
        // matching key does nothing.
        if (itemFuncs.ContainsKey(UIPopupList.current.value))
        {
            itemFuncs[UIPopupList.current.value].Invoke();
        }
    }

    public void Create(Description description)
    {
        uiList.items.Clear();
        foreach (string value in description.itemFuncs.Keys)
        {
            uiList.items.Add(value);
        }
        itemFuncs = description.itemFuncs;
        uiList.position = description.position;
        // A chosen entry runs its action (the link the prefab held).
        EventDelegate.Add( uiList.onChange, OnValueChangeFunc );
    }

    public class Description
    {
        public UIPopupList.Position position;
        /// <summary>
        /// The constructor replaces this default with its argument, so passing null leaves the map
        /// null. position keeps the enum's zero value unless SetPosition is called.
        /// </summary>
        public Dictionary<string, Action> itemFuncs = new Dictionary<string, Action>();
        public Description(Dictionary<string, Action> itemFuncs)
        {
            this.itemFuncs = itemFuncs;
        }

        /// <summary>
        /// Returns the same object so calls can chain, as in new Description(map).SetPosition(pos).
        /// </summary>
        public Description SetPosition(UIPopupList.Position pos)
        {
            position = pos;
            return this;
        }
    }
}
