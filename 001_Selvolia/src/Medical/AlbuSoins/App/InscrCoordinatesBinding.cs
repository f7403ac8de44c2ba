/*
 * Carries two boolean binding flags; the attribute ties ShowWelcomeExplanation to the
 * welcomeExplanation component through ePropertyNameLogic.Visible.
 */
using System.Diagnostics.CodeAnalysis;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class InscrCoordinatesBinding : SpecialBinding
    {
        [OWPropertyBinding(UIComponentName = "welcomeExplanation", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool ShowWelcomeExplanation { get; set; }

        public bool ShowInscrInfCountSelection { get; set; }
    }
}
