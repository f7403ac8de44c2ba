/*
 * Uses the prescriber bindings of ASPrescriberBindingBuilder unchanged, with no overrides.
 */
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.AlbuSoins.App;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    class TSPrescriberBindingBuilder : ASPrescriberBindingBuilder
    {


    }
}
