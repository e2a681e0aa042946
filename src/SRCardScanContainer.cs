/*
 * Flips a UI card between a back image and a front image using a two-stage DOTween rotation, then
 * reports the new facing to a listener. Start calls ResetCard, so the back shows and both images
 * are unrotated. ShowCardFace and ShowCardBack check the current side and then call FlipCard,
 * which can load a front sprite from Resources before animating. Two flags are shared between
 * calls: moving blocks a new flip until the second tween ends, and flipped is toggled as soon as a
 * flip starts.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System;

public class SRCardScanContainer : MonoBehaviour
{
    /// <summary>
    /// Called with flipped, which was already toggled when the flip began, so the argument is true
    /// after turning face up and false after turning back.
    /// </summary>
    public Action<bool> OnCardFlipCompleteDelegate;
	public Image CardFrontImage;
    public Image CardBackImage;

    /// <summary>
    /// True once the front is showing or is being turned toward, not only after the animation ends.
    /// </summary>
    private bool flipped = false;
    /// <summary>
    /// Stays true across both 0.25 second tweens, so a full flip blocks new flips for about half a
    /// second.
    /// </summary>
    private bool moving = false;

	// Start is called before the first frame update
	void Start()
    {
        ResetCard();
    }

    public void ResetCard()
    {
        CardBackImage.gameObject.SetActive(true);
        CardBackImage.transform.rotation = Quaternion.Euler(Vector3.zero);
        CardFrontImage.gameObject.SetActive(false);
        CardFrontImage.transform.rotation = Quaternion.Euler(Vector3.zero);
        flipped = false;
        moving = false;
    }

    public void ShowCardFace(string optionalCardTag = null)
    {
        if(flipped==false)
        {
            FlipCard(optionalCardTag);
        }
    }

    public void ShowCardBack()
    {
        if (flipped == true)
        {
            FlipCard();
        }
    }

    public void FlipCard(string optionalCardTag = null) 
    {
        // // Just set up the name on the card...
        if (optionalCardTag != null)
        {
            Sprite loadedCard = Resources.Load<Sprite>("Cards/" + optionalCardTag);
            if (loadedCard != null)
            {
                CardFrontImage.sprite = loadedCard;
            }
            else
            {
                // Thrown before any animation starts, so flipped and moving are left unchanged.
                throw new System.Exception("No Card By the name of " + optionalCardTag);
            }
        }

        if (moving == false)
        {
            moving = true;

            if (flipped == true)
            {
                // LocalAxisAdd turns the face 90 degrees edge-on relative to where it is, so the
                // swap happens while neither face is visible.
                CardFrontImage.transform.DORotate(new Vector3(0, -90, 0), 0.25f, RotateMode.LocalAxisAdd).OnComplete(() =>
                {
                    CardBackImage.gameObject.SetActive(true);
                    CardFrontImage.gameObject.SetActive(false);
                    // The back starts edge-on at 90 degrees and eases to zero, so it appears to
                    // finish the turn the front began.
                    CardBackImage.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
                    CardBackImage.transform.DORotate(Vector3.zero, 0.25f, RotateMode.Fast).SetEase(Ease.OutSine).OnComplete(() =>
                    {
                        moving = false;
                        if (OnCardFlipCompleteDelegate != null)
                        {
                            OnCardFlipCompleteDelegate.Invoke(flipped);
                        }
                    });
                }).SetEase(Ease.InSine);
            }
            else
            {
                CardBackImage.transform.DORotate(new Vector3(0, 90, 0), 0.25f, RotateMode.LocalAxisAdd).OnComplete(() =>
                {
                    CardFrontImage.gameObject.SetActive(true);
                    CardBackImage.gameObject.SetActive(false);
                    // 270 degrees equals -90, so the front is edge-on, and RotateMode.Fast brings
                    // it to zero by the shorter 90 degree path.
                    CardFrontImage.transform.rotation = Quaternion.Euler(new Vector3(0, 270, 0));
                    CardFrontImage.transform.DORotate(Vector3.zero, 0.25f, RotateMode.Fast).SetEase(Ease.OutSine).OnComplete(() =>
                    {
                        moving = false;
                        if (OnCardFlipCompleteDelegate != null)
                        {
                            OnCardFlipCompleteDelegate.Invoke(flipped);
                        }
                    });
                }).SetEase(Ease.InSine);
            }
            // Runs right after the tweens are scheduled, so ShowCardFace and ShowCardBack see the
            // new side even mid-flip.
            flipped = !flipped;
        }
    }
}
