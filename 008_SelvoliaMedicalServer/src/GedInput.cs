/*
 * Abstract description of a document to store as a media file. Subclasses supply the bytes, format
 * and comment, and say whether the document must already exist. The IMediaFileInput members are
 * read-only views over GedId, DocFormat, DocumentDate and GedMustExists.
 */
using Selvolia.Imaging;
using Selvolia.Medical.SCOR.Contract;
using System;

namespace Selvolia.Medical.Server
{
    public abstract class GedInput : IMediaFileInput
    {
        public Guid OwnerId { get; set; }
        public Guid? GedId { get; set; }
        public bool MarkAsNew { get; set; }
        public eDocumentNature Nature { get; set; }
        public short Rotation { get; set; }
        public DateTime DocumentDate { get; set; }
        
        public Guid? ItemId => GedId;	// not setter
        public eDocFormat Extension => DocFormat;
        public DateTime ItemDate => DocumentDate;
        public bool MustExists => GedMustExists;

        public abstract bool GedMustExists { get; }

        public abstract byte[] GetDatas();

        public abstract string Comment { get; set; }
        public abstract eDocFormat DocFormat { get; }
    }
}
