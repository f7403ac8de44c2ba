/*
 * Upload input that adds a cabinet Guid; the document need not already exist.
 */
using Selvolia.Imaging;
using System;

namespace Selvolia.Medical.Server
{
    public class GedMobileInput : GedUploadInput
    {  
        public override bool GedMustExists => false;
        
        public Guid CabinetId { get; set; }
    }
}
