/*
 * Collects one player's name and house from an input field and a dropdown, and raises callbacks to
 * confirm that player or to start the game. SetupDropdown must run first. It stores the house list
 * and fills the dropdown with a placeholder at index 0, followed by one entry per house. It
 * preselects the first house and enables the start button only once the current game has at least
 * minPlayers players.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SRPlayerCreateScreen : MonoBehaviour
{
    public Action<string, HouseType> OnPlayerSelectionComplete;
    public Action OnStartGameRequested;

    public Button StartGameRequestButton;
    public InputField PlayerNameInputField;
    public Dropdown HouseSelectionDropdown;
    public Text TestingText;
    public Button confirmButton;

    public int minPlayers = 2;
    HouseType[] HouseTypes;
    
    /// <summary>
    /// An empty or null name falls back to the text of the selected dropdown option, which is the
    /// house's friendly name.
    /// </summary>
    public string EnteredPlayerName
    {
        get {
            if (PlayerNameInputField.text == null || PlayerNameInputField.text == string.Empty)
            {
                return HouseSelectionDropdown.options[HouseSelectionDropdown.value].text;
            }
            return PlayerNameInputField.text;
        }
    }

    public void SetupDropdown(HouseType[] houseTypes)
    {
        PlayerNameInputField.text = null;
        HouseTypes = houseTypes;
        HouseSelectionDropdown.ClearOptions();
        List<Dropdown.OptionData> optionsToAdd = new List<Dropdown.OptionData>();
        // This placeholder shifts every house entry up by one, which OnCompleteButtonPressed
        // undoes.
        optionsToAdd.Add(new Dropdown.OptionData("Select A House"));
        foreach (HouseType houseType in houseTypes)
        {
            optionsToAdd.Add(new Dropdown.OptionData(HouseTypeNames.FriendlyName(houseType)));
        }
        HouseSelectionDropdown.AddOptions(optionsToAdd);

        HouseSelectionDropdown.value = 1;

        UpdateSampleText(1);

        // The player count is checked only here, so the button's state is not refreshed when
        // players are added later.
        if (SRGameManager.CurrentGame.players.Count >= minPlayers)
        {
            StartGameRequestButton.interactable = true;
        }
        else
        {
            StartGameRequestButton.interactable = false;
        }
    }


    public void OnCompleteButtonPressed()
    {
        // Index 0, the placeholder, is ignored; otherwise value 3, for example, selects
        // HouseTypes[2].
        if (OnPlayerSelectionComplete != null && HouseSelectionDropdown.value > 0)
        {
            OnPlayerSelectionComplete(EnteredPlayerName, HouseTypes[HouseSelectionDropdown.value - 1]);
        }
    }

    public void OnStartGameButtonPressed()
    {
        if (OnStartGameRequested != null)
        {
            OnStartGameRequested();
        }
    }

    public void OnInputTextEdited()
    {
    }

    public void OnDropdownSelected(int selection)
    {
        UpdateSampleText(selection);
    }

    void UpdateSampleText(int selection)
    {
    }
}
