/*
 * Declares the contracts for MVC controller actions, each taking a request model or identifiers
 * and returning an ActionResult, plus two plain interfaces: one exposing a list of saved ids and
 * one describing a media file's owner, date, format, flags and raw bytes.
 */
using System;
using System.Collections.Generic;

using Objs=Selvolia.Medical.Objects;
using System.Web.Mvc;


namespace Selvolia.Medical.Server
{
    public interface ILoginController
    {
        ActionResult Login(LoginParameters model);
    }

    public interface ISyncController 
    { 
        /// <summary>
        /// The cabinet id, the synchronizer type and the id list together select the items to
        /// return.
        /// </summary>
        ActionResult GetSpecificItems(Guid _cabinetId, eSynchronizerType _target, IEnumerable<Guid> _ids);

        ActionResult Pull(SyncParameters model);

        ActionResult Push(PushParameters model);
    }

    public interface IEditableController
    {
        ActionResult DeleteItem(DeleteParameter model);
    }

    public interface IDumpController
    {
        ActionResult GetPassword();

        ActionResult GetRestorePassword();

        ActionResult Send();
    }

    public interface IGedController
    {
        ActionResult GetImage(Guid _gedId, Guid _cabinetId);
    }

    public interface IPatientController
    {
        /// <summary>
        /// When the caller omits them, the sizes are 2000 by 2000, cropping is off, enlargement is
        /// prevented and isMan is true.
        /// </summary>
        ActionResult GetAvatar(Guid _cabinetId,  Guid _patientId, Int32 width = 2000, Int32 height = 2000, Boolean crop = false, Boolean preventEnlarge = true, Boolean isMan = true);
        ActionResult GetDefaultAvatar(Int32 width = 2000, Int32 height = 2000, Boolean crop = false, Boolean preventEnlarge = true);
    }

    public interface IMediaFileController
    {
        ActionResult GetMedia(Guid _mediaId, Guid _cabinetId, int width, int height);
    }

    public interface ISaveable
    {
        List<Guid> SavedIds { get; set; }
    }

    public interface IMediaFileInput
    {
        /// <summary>
        /// Nullable, so callers cannot assume an existing item id is present.
        /// </summary>
        Guid? ItemId { get; }
        DateTime ItemDate { get; }
        Guid OwnerId { get; }
        Selvolia.Imaging.eDocFormat Extension { get; }
        Boolean MustExists { get; }
        Boolean MarkAsNew { get; }

        /// <summary>
        /// The bytes come from a method, not a property.
        /// </summary>
        Byte[] GetDatas();
    }
}
