/*
 * Abstract view-model base whose InscrModel is serialized by Newtonsoft.Json, since the class opts
 * in and that property carries JsonProperty; other members are skipped unless marked too.
 */
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using I18NPortable;
using Newtonsoft.Json;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Plugin.Settings;
using ReactiveUI;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    [JsonObject(MemberSerialization.OptIn)]
    public abstract class InscrViewModelBase : ViewModel
    {
        [JsonProperty]
        public InscriptionModel InscrModel { get; set; }
    }
}
