/*
 * Plays the studio splash as one DOTween sequence. A black cover fades out, then the icon slides
 * and spins while the logo and mask slide. The logo fades as the cover returns, and action runs at
 * the end.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class MonocleSplashController: SplashController
{
	public Image blackImage;
	public Image iconImage;
	public Image logoImage;
	public Image maskImage;
	void Start() {
		Application.targetFrameRate = 60;
	}
	
	public override void Present(System.Action action)
	{
		var sequence = DOTween.Sequence();

		// Fading the black cover to alpha 0 reveals the splash; showBlackImage2 later fades it
		// back to 1 to hide it.
		var showBlackImage = DOTween.ToAlpha (() => blackImage.color,
			x => blackImage.color = x, 0.0f, 0.75f).SetEase (Ease.InSine);

		var animateIconImageX = iconImage.transform.DOLocalMoveX (-1440f, 1.25f, false).SetEase(Ease.InOutSine);
		var animateIconImageRotation = iconImage.transform.DOLocalRotate (new Vector3(0f, 0f, 360f), 1.25f, RotateMode.FastBeyond360).SetEase(Ease.InOutSine);

		var animateLogoImageX = logoImage.transform.DOLocalMoveX (0f, 1.0f, false).SetEase (Ease.InOutSine);
		var animateMaskImageX = maskImage.transform.DOLocalMoveX (-1440f, 1.0f, false).SetEase (Ease.InOutSine);

		var hideLogoImage = DOTween.ToAlpha (() => logoImage.color,
			x => logoImage.color = x, 0.0f, 0.75f).SetEase (Ease.InSine);
		var showBlackImage2 = DOTween.ToAlpha (() => blackImage.color,
			x => blackImage.color = x, 1f, 0.75f).SetEase (Ease.InSine);

		var cb = DOVirtual.DelayedCall(0.1f, delegate () {
			action();
		});

		sequence.AppendInterval (1f);
		sequence.Append (showBlackImage);
		sequence.AppendInterval (0.5f);
		sequence.Append (animateIconImageX);
		// Join starts these three with the icon move; the group lasts 1.25 s, its longest tween,
		// so the following interval waits for the icon.
		sequence.Join (animateIconImageRotation);
		sequence.Join (animateLogoImageX);
		sequence.Join (animateMaskImageX);
		sequence.AppendInterval (0.5f);
		sequence.Append (hideLogoImage);
		sequence.Join (showBlackImage2);
		// The callback tween comes last, so action runs 0.1 s after the final fades; the whole run
		// lasts 1+0.75+0.5+1.25+0.5+0.75+0.1 = 4.85 s.
		sequence.Append (cb);
	}
}
