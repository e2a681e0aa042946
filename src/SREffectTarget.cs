/*
 * A selectable player entry that shows a name, dims it to half alpha when not selected, toggles
 * selection on a press when clickable, and notifies SelectionListener.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SREffectTarget : MonoBehaviour
{
    public bool IsClickable { get; set; }
    public Action<SREffectTarget> SelectionListener;
    public Text PlayerNameText;
    public HouseType PlayerHouseType;
    /// <summary>
    /// The setter also sets the name color: opaque white when selected, white at 0.5 alpha when
    /// not.
    /// </summary>
    public bool IsSelected
    {
        get
        {
            return _isSelected;
        }
        set
        {
            _isSelected = value;
            if (_isSelected)
            {
                PlayerNameText.color = new Color(1f, 1f, 1f, 1f);
            }
            else
            {
                PlayerNameText.color = new Color(1f, 1f, 1f, .5f);
            }
        }
    }
    
    private bool _isSelected;

    void Start()
    {
    }

    public void SetPlayerName(string playerName)
    {
        PlayerNameText.text = playerName;
    }

    public void MyButtonPressed()
    {
        if(IsClickable == true)
        {
            IsSelected = !IsSelected;
        }
        // The listener runs on every press, even when IsClickable is false and the selection is
        // unchanged.
        if(SelectionListener != null)
        {
            SelectionListener(this);
        }
    }

}
