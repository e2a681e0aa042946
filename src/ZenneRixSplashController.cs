using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Shows the first splash by fading a black cover out, holding one second, fading it back in, and
/// calling action 0.1 s later: 0.25+0.75+1+0.75+0.1 = 2.85 s.
/// </summary>
public class ZenneRixSplashController: SplashController
{
	public Image BaseImage;
	public Image Black;

	void Start() {
		Application.targetFrameRate = 60;
	}

	public override void Present(System.Action action)
	{
		var sequence = DOTween.Sequence();

		var show = DOTween.ToAlpha (() => Black.color,
			x => Black.color = x, 0.0f, 0.75f).SetEase (Ease.InSine);
		var hide = DOTween.ToAlpha (() => Black.color,
			x => Black.color = x, 1f, 0.75f).SetEase (Ease.InSine);

		var cb = DOVirtual.DelayedCall(0.1f, delegate () {
			action();
		});

		sequence.AppendInterval (0.25f);
		sequence.Append (show);
		sequence.AppendInterval (1f);
		sequence.Append (hide);
		sequence.Append (cb);
	}
}
