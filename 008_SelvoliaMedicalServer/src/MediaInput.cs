/*
 * Media file input whose fields are all settable, with content sent as Base64. ItemId and ItemDate
 * expose MediaId and MediaDate. Because MediaId is not nullable, ItemId is never null.
 */
using Selvolia.Imaging;
using Selvolia.Medical.Objects;
using System;

namespace Selvolia.Medical.Server
{
    public class MediaInput : IMediaFileInput
    {
        public Guid MediaId { get; set; }
        public DateTime MediaDate { get; set; }
        public Guid OwnerId { get; set; }
        public string Base64Datas { get; set; }
        public eDocFormat Extension { get; set; }
        public bool MustExists { get; set; }
        public bool MarkAsNew { get; set; }
        public eMediaPurpose Purpose { get; set; }
        
        public Guid? ItemId => MediaId;		// not setter
        public DateTime ItemDate => MediaDate;
        /// <summary>
        /// Yields null when no text was sent; malformed Base64 throws FormatException.
        /// </summary>
        public byte[] GetDatas() =>
             Base64Datas == null ? null : Convert.FromBase64String(Base64Datas);
        public Guid CabinetId { get; set; }
    }
}
