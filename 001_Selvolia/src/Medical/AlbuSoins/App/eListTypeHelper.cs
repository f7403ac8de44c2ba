/*
 * Turns eSoinType, eConstanteType and eSuiviPlaiesRowTarget values into display text by
 * translating a fixed I18N key for each value. Each overload has its own values that carry no
 * label: Custom and Autre give an empty string, while Empty and Detail give null. Any value
 * without a case throws NotSupportedException, including an integer cast that lies outside the
 * declared members.
 */
using System;
using I18NPortable;
using Selvolia.Medical.AlbuSoins.App;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App
{
	public class eListTypeHelper
	{
		public static string ToText(eSoinType type)
		{
			switch (type)
			{
				case eSoinType.BainPied:
					return "bainPied".Translate();
				case eSoinType.Change:
					return "change".Translate();
				case eSoinType.PreventionEscarre:
					return "preventionEscarre".Translate();
				case eSoinType.Shampoing:
					return "shampoing".Translate();
				case eSoinType.SuiviPlaies:
					return "suiviPlaies".Translate();
				case eSoinType.Toilette:
					return "toilette".Translate();
				case eSoinType.Custom:
					// Custom has no fixed label, and it returns an empty string rather than null.
					return "";
				default:
					// The message names both the value and its enum type, so a value that has no
					// case is easy to spot at runtime.
					throw new NotSupportedException(string.Format("La valeur d'enum {0} pour {1} n'est pas gérée", type, type.GetType()));
			}
		}

		public static string ToText(eConstanteType type)
		{
			switch (type)
			{
				case eConstanteType.Avk:
					return "avk".Translate();
				case eConstanteType.Diurese:
					return "diurese".Translate();
				case eConstanteType.Douleurs:
					return "douleurs".Translate();
				case eConstanteType.Frequencerespiratoire:
					return "frequenceRespiratoire".Translate();
				case eConstanteType.Glycemie:
					return "glycemie".Translate();
				case eConstanteType.Pouls:
					return "pouls".Translate();
				case eConstanteType.Saturation02:
					return "saturation02".Translate();
				case eConstanteType.Temperature:
					return "temperature".Translate();
				case eConstanteType.Tensionarterielle:
					return "tensionArterielle".Translate();
				case eConstanteType.Autre:
					// Autre and Empty give different results: Autre returns an empty string and
					// Empty returns null. A caller that tests only for null therefore catches
					// Empty alone.
					return "";
				case eConstanteType.Empty:
					return null;
				default:
					throw new NotSupportedException(string.Format("La valeur d'enum {0} pour {1} n'est pas gérée", type, type.GetType()));
			}
		}
		
		public static string ToText(eSuiviPlaiesRowTarget type)
		{
			switch (type)
			{
				case eSuiviPlaiesRowTarget.Location:
					return "location".Translate();
				case eSuiviPlaiesRowTarget.Stage:
					return "stage".Translate();
				case eSuiviPlaiesRowTarget.State:
					return "state".Translate();
				case eSuiviPlaiesRowTarget.Cleaning:
					return "cleaning".Translate();
				case eSuiviPlaiesRowTarget.Bandage:
					return "bandage".Translate();
				case eSuiviPlaiesRowTarget.Detail:
					// Detail has no translated title and returns null.
					return null;
				default:
					throw new NotSupportedException(string.Format("La valeur d'enum {0} pour {1} n'est pas gérée", type, type.GetType()));
			}
		}
	}
}
