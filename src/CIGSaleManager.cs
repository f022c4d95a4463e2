using System;
using System.Collections.Generic;
using System.Globalization;

using UnityEngine;

using IXBERO.Core;

/// <summary>
/// The sale the web service reports, looked at once a second; SaleChanged tells of a new sale,
/// a changed one or one that has expired.
/// </summary>
public class CIGSaleManager : MonoBehaviour
{
	public class Sale
	{
		public Sale(List<string> kinds, DateTime expiration)
		{
			HasSale = kinds.Count > 0;
			Private = kinds.Contains("private");
			Gold = kinds.Contains("gold");
			Cash = kinds.Contains("cash");
			Expansions = kinds.Contains("expansions");
			Offerwall = kinds.Contains("offerwall");
			Expiration = HasSale ? expiration : DateTime.MaxValue;
		}

		public bool HasSale { get; private set; }
		public bool Private { get; private set; }
		public bool Gold { get; private set; }
		public bool Cash { get; private set; }
		public bool Expansions { get; private set; }
		public bool Offerwall { get; private set; }

		/// <summary>
		/// UTC; DateTime.MaxValue when there is no sale or it has no end.
		/// </summary>
		public DateTime Expiration { get; private set; }

		public bool SameAs(Sale other)
		{
			return HasSale == other.HasSale && Private == other.Private && Gold == other.Gold && Cash == other.Cash
				&& Expansions == other.Expansions && Offerwall == other.Offerwall && Expiration == other.Expiration;
		}
	}

	private const float CheckInterval = 1f;

	private Sale currentSale;
	private float nextCheck;

	public event Action<Sale, Sale> SaleChanged;

	public Sale CurrentSale
	{
		get
		{
			if (currentSale == null)
			{
				currentSale = ReadSale();
			}
			return currentSale;
		}
	}

	void Update()
	{
		if (Time.time < nextCheck)
		{
			return;
		}
		nextCheck = Time.time + CheckInterval;

		Sale oldSale = CurrentSale;
		Sale newSale = ReadSale();
		if (!newSale.SameAs(oldSale))
		{
			currentSale = newSale;
			if (SaleChanged != null)
			{
				SaleChanged(oldSale, newSale);
			}
		}
	}

	/// <summary>
	/// A sale whose end has passed counts as no sale.
	/// </summary>
	private static Sale ReadSale()
	{
		CIGWebService webService = SingletonMonobehaviour<CIGWebService>.Instance;
		List<string> kinds = webService.Sale;
		DateTime expiration = DateTime.MaxValue;
		string expires = webService.GetApiProperty("sale_expires");
		if (!string.IsNullOrEmpty(expires))
		{
			expiration = DateTime.Parse(expires, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
		}
		if (expiration <= DateTime.UtcNow)
		{
			kinds.Clear();
		}
		return new Sale(kinds, expiration);
	}
}
