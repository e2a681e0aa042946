/*
 * Holds one house's player name input and reports a name, falling back to the house's friendly
 * name while no real name is entered.
 */
using UnityEngine;
using UnityEngine.UI;

public class SRPlayerNameCharacterPanel : MonoBehaviour
{
    public static readonly string DEFAULT_TEXT = "Enter Player Name";
    
    /// <summary>
    /// Recomputed by SetPlayerName; true only when the input text differs from DEFAULT_TEXT.
    /// </summary>
    public bool IsNameSet = false;
    public InputField PlayerName;
    public Text HouseNameText;
    public HouseType PlayerHouseType = HouseType.ALLARD;

    public string EnteredName
    {
        get {
            if (IsNameSet == true)
            {
                return PlayerName.text;
            }
            return HouseTypeNames.FriendlyName(PlayerHouseType);
        }
    }


    // Start is called before the first frame update
    void Start()
    {
        if (HouseNameText != null)
        {
            HouseNameText.text = HouseTypeNames.FriendlyName(PlayerHouseType);
        }

    }

    public void Initialize()
    {
        SetPlayerName();
    }

    public void SetPlayerName()
    {
        // Empty input is replaced with the placeholder text, so the field never stays blank after
        // this call.
        if( PlayerName.text.Length == 0 )
        {
            PlayerName.text = SRPlayerNameCharacterPanel.DEFAULT_TEXT;
            IsNameSet = false;
        }
        // Any text other than the placeholder counts as a set name, including whitespace.
        IsNameSet = PlayerName.text != SRPlayerNameCharacterPanel.DEFAULT_TEXT;
    }

}
