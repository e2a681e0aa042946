/*
 * Links five house types to five name panels, pre-fills them from the current game's players, and
 * on confirm adds one player per panel to the current game. InitializePanel must run before
 * ConfirmPlayers, because the dictionary is empty until it does.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SRPlayerNamesPanel : MonoBehaviour
{
    private Dictionary<HouseType, SRPlayerNameCharacterPanel> PanelsByHouseType = new Dictionary<HouseType, SRPlayerNameCharacterPanel>();

    public SRPlayerNameCharacterPanel Character1;
    public SRPlayerNameCharacterPanel Character2;
    public SRPlayerNameCharacterPanel Character3;
    public SRPlayerNameCharacterPanel Character4;
    public SRPlayerNameCharacterPanel Character5;


    public void InitializePanel()
    {
        Debug.Log("PlayerPanel.InitializePanel() ");

        // Cleared first because Add throws on a duplicate key when the panel is initialized again.
        PanelsByHouseType.Clear();

        PanelsByHouseType.Add(HouseType.MILED, Character1);
        PanelsByHouseType.Add(HouseType.VIEJO, Character2);
        PanelsByHouseType.Add(HouseType.INARI, Character3);
        PanelsByHouseType.Add(HouseType.KWAKU, Character4);
        PanelsByHouseType.Add(HouseType.ALLARD, Character5);

        foreach (KeyValuePair<HouseType, SRPlayerNameCharacterPanel> entry in PanelsByHouseType)
        {
            // Each panel's house type is overwritten from this mapping, replacing any value set in
            // the inspector.
            entry.Value.PlayerHouseType = entry.Key;
        }
        List<Account> playersNeedingName = SRGameManager.CurrentGame.players;
        foreach (Account account in playersNeedingName)
        {
            SRPlayerNameCharacterPanel panel;
            PanelsByHouseType.TryGetValue(account.AccountHouseType, out panel);
            // The stored name is copied in, and Initialize then marks it as set unless it is empty
            // or the placeholder.
            panel.PlayerName.text = account.PlayerName;
            panel.Initialize();
        }
    }

    public void ConfirmPlayers()
    {
        foreach (KeyValuePair<HouseType, SRPlayerNameCharacterPanel> entry in PanelsByHouseType)
        {
            SRPlayerNameCharacterPanel panel = entry.Value;

            // Every panel in the dictionary adds a player, and panels without a set name use the
            // house's friendly name.
            SRGameManager.CurrentGame.AddNewPlayer(panel.EnteredName, panel.PlayerHouseType);
        }
    }

}
