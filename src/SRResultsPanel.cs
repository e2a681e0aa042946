/*
 * Holds the UI references that SRPlayedCardsController fills for one turn.
 */
using UnityEngine;
using UnityEngine.UI;

public class SRResultsPanel : MonoBehaviour
{
    public Text CardTitleText;
    public Text CardEffectText;
    public Image CardImage;
    public Image CardBlackout;
}
