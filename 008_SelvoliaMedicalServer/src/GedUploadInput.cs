/*
 * Document input whose content arrives as Base64 text, always typed Jpg. It requires an existing
 * document, and its DocumentDate defaults to the local time of construction.
 */
using System;
using Selvolia.Imaging;
using Selvolia.Medical.Objects;

namespace Selvolia.Medical.Server
{
    public class GedUploadInput : GedInput
    {
		public GedUploadInput()
		{
			DocumentDate = DateTime.Now;
		}
        public Guid? ExistingGedId { get; set; }
        public Guid? OriginalGedId { get; set; }
        public string Base64Datas { get; set; }
        /// <summary>
        /// Returns null when no text was sent; malformed Base64 makes Convert throw
        /// FormatException.
        /// </summary>
        public override byte[] GetDatas() => 
            Base64Datas == null ? null : Convert.FromBase64String(Base64Datas);

        public override string Comment { get; set; }
        public override eDocFormat DocFormat => eDocFormat.Jpg;

        public override bool GedMustExists => true;
    }
}
