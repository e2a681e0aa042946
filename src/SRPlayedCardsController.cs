/*
 * Fills a fixed set of result panels with the turns of a round and resets a horizontal scroll snap
 * to its first page. FillResultContainers copies the turns and sorts them with CompareTurnCards.
 * It writes one turn into each panel in order and hides the panels left over. When there are no
 * turns, it shows the all-contracts panel and hides the end game button. A coroutine then jumps to
 * the first screen after a short delay. Turns beyond the number of panels are not shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class SRPlayedCardsController : MonoBehaviour
{
    public SRResultsPanel[] resultPanels;
    public HorizontalScrollSnap horizontalScrollSnap;
    public Button endGameButton;
    public GameObject AllContractsPanel;
    public GameObject SnapContent;
    
    public void FillResultContainers(List<SRAccountTurn> turnsArgument)
    {
        AllContractsPanel.SetActive(false);
        endGameButton.gameObject.SetActive(true);
        int cardCount = 0;
        // Sorting this copy leaves the caller's list in its original order.
        List<SRAccountTurn> turns = new List<SRAccountTurn>(turnsArgument);

        // List.Sort is not stable, so turns that compare equal can come out in any relative order.
        turns.Sort(CompareTurnCards);
        if (turns.Count == 0)
        {
            AllContractsPanel.SetActive(true);

            endGameButton.gameObject.SetActive(false);
        }
        for (int i = 0; i < resultPanels.Length; i++)
        {
            SRResultsPanel resultPanel = resultPanels[i];
            if (turns.Count > i)
            {
                // Ends equal to the smaller of turns.Count and resultPanels.Length.
                cardCount++;
                SRAccountTurn turn = turns[i];
                string turnString = turn.ToString();
                Debug.Log("ResultsView.FillResultsContainers() turn : " + i + " : " + turnString);

                string name = turn.Player.PlayerName;
                string targetedPlayerName1 = null;
                string targetedPlayerName2 = null;
                // Only exactly one or two targets fill in names; any other count leaves both names
                // null.
                if (turn.TargetedPlayers != null)
                {
                    Debug.Log("ResultsView.FillResultsContainers() TargetPlayers " + turn.TargetedPlayers.Count);
                    if (turn.TargetedPlayers.Count == 1)
                    {
                        Account account = turn.TargetedPlayers[0];
                        targetedPlayerName1 = account.PlayerName;
                        Debug.Log("ResultsView.FillResultsContainers() Target 1 " + targetedPlayerName1);
                    }

                    if (turn.TargetedPlayers.Count == 2)
                    {
                        Account account = turn.TargetedPlayers[0];
                        targetedPlayerName1 = account.PlayerName;
                        Debug.Log("ResultsView.FillResultsContainers() Target 1 " + targetedPlayerName1);
                        account = turn.TargetedPlayers[1];
                        targetedPlayerName2 = account.PlayerName;
                        Debug.Log("ResultsView.FillResultsContainers() Target 2 " + targetedPlayerName2);
                    }
                }
                Debug.Log("ResultsView.FillResultsContainers() " + i + " " + name + " " +targetedPlayerName1 + " " +targetedPlayerName2);
                // A claimed-contract turn shows the player's name with the blackout overlay, and
                // its CrewMemberCard is never read.
                if (turn.ClaimedContract == true)
                {
                    resultPanel.CardTitleText.text = turn.Player.PlayerName;
                    resultPanel.CardImage.color = new Color(1f, 1f, 1f, 1f);
                    resultPanel.CardBlackout.gameObject.SetActive(true);
                    resultPanel.CardEffectText.text = "Chose Not To Play A Crew Member";
                }
                else
                {
                    resultPanel.CardImage.color = new Color(1f, 1f, 1f, 1f);
                    resultPanel.CardBlackout.gameObject.SetActive(false);
                    resultPanel.CardTitleText.text = turn.CrewMemberCard.Title;

                    // If no sprite is found, the panel keeps whatever sprite it already had.
                    Sprite loadedCard = Resources.Load<Sprite>("characters/" + turn.CrewMemberCard.Tag);
                    if (loadedCard != null)
                    {
                        resultPanel.CardImage.sprite = loadedCard;

                    }

                    // Results is a format string: {0} is the acting player and {1} and {2} are the
                    // targets, and string.Format writes a null argument as empty text.
                    resultPanel.CardEffectText.text = string.Format(turn.CrewMemberCard.Results, name, targetedPlayerName1, targetedPlayerName2);
                }
                resultPanel.gameObject.SetActive(true);
            }
            else
            {
                resultPanel.gameObject.SetActive(false);
            }
        }
        // reset max page count
        horizontalScrollSnap.maxPages = cardCount - 1;

        // update snapscrollpage content...
        GameObject[] content;
        if (cardCount > 0)
        {
            content = new GameObject[cardCount];
            for (int i = 0; i < cardCount; i++)
            {
                content[i] = resultPanels[i].gameObject;
            }
        }
        else
        {
            content = new GameObject[0];
        }

        StartCoroutine("InitializeCurrentPage");
    }

    IEnumerator InitializeCurrentPage()
    {

        // GoToScreen(0) runs 0.12 seconds after FillResultContainers returns, not in the same
        // frame.
        yield return new WaitForSeconds(.12f);
        horizontalScrollSnap.GoToScreen(0);
    }

    /// <summary>
    /// Orders played cards by ascending Initiative and puts claimed-contract turns after them, with
    /// claimed turns equal to one another. For example, initiatives 5, 2 and one claimed turn sort
    /// to 2, 5, then the claimed turn.
    /// </summary>
    int CompareTurnCards(SRAccountTurn lhv, SRAccountTurn rhv)
    {
        if (lhv.ClaimedContract == rhv.ClaimedContract)
        {
            if (lhv.ClaimedContract == true)
            {
                return 0;
            }
            else
            {
                if (lhv.CrewMemberCard.Initiative == rhv.CrewMemberCard.Initiative)
                {
                    return 0;
                }
                else
                {
                    return lhv.CrewMemberCard.Initiative < rhv.CrewMemberCard.Initiative ? -1 : 1;
                }
            }

        }
        else
        {
            return lhv.ClaimedContract ? 1 : -1;
        }
    }
}
