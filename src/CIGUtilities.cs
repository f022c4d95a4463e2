using System.Collections.Generic;
using UnityEngine;
using LanvoRix;

public static class CIGUtilities {
	static readonly string[] CurrencyNames = { "Cash", "Gold", "XP", "KeySmall", "KeyMedium", "KeyLarge" };
	static readonly string[] CurrencyKeys = { "cash", "diamonds", "xp", "key_small", "key_medium", "key_large" };

	/// <summary>
	/// Each currency held, e.g. "1,000 Cash, 2 Diamonds".
	/// </summary>
	public static string LocalizedString(Currencies currencies) {
		List<string> parts = new List<string>();
		for (int i = 0; i < CurrencyNames.Length; i++) {
			if (currencies.ContainsApproximate(CurrencyNames[i])) {
				parts.Add(Formatter.Instance.GameCurrency(currencies.GetValue(CurrencyNames[i])) + " " + Localization.Get(CurrencyKeys[i]));
			}
		}
		return string.Join(", ", parts.ToArray());
	}

	/// <summary>
	/// The sprite's size scaled up or down to fit the area, aspect ratio kept, centred in it.
	/// </summary>
	public static Rect ScaleSprite(Rect area, Sprite sprite) {
		if (sprite == null) {
			return area;
		}
		return Fit(area, sprite.rect.width, sprite.rect.height, float.MaxValue);
	}

	/// <summary>
	/// The rect shrunk (never grown) to fit inside the bounds, aspect ratio kept, centred in them.
	/// </summary>
	public static Rect KeepRectInsideBoundsWhileKeepingAspectRatio(Rect bounds, Rect rect) {
		return Fit(bounds, rect.width, rect.height, 1f);
	}

	static Rect Fit(Rect bounds, float width, float height, float maxScale) {
		if (width <= 0f || height <= 0f) {
			return new Rect(bounds.x, bounds.y, width, height);
		}
		float scale = Mathf.Min(maxScale, Mathf.Min(bounds.width / width, bounds.height / height));
		width *= scale;
		height *= scale;
		return new Rect(bounds.x + (bounds.width - width) / 2f, bounds.y + (bounds.height - height) / 2f, width, height);
	}
}
