using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using Selvolia.Data.Entity;
using Selvolia.Imaging;
using System.ComponentModel.DataAnnotations;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Media rows carry no health data and have no navigation properties, so the sync layer treats
	/// them as plain file descriptors.
	/// </summary>
	[Table("Media")]
	public class Media : EvbeTecMobileObject< Media > , IMediaFile, IMediaFilePath
	{
		#region IStructuredEntity
		[Ignore]
		public override Guid Id
		{
			// Id, TimeStampDatas, TimeStamp and UserStamp are views over the Media* columns and
			// are marked Ignore, so each value is stored only once, in its own column.
			get { return MediaId; }
			set { MediaId = value; }
		}

		[Ignore]
		public override byte[] TimeStampDatas
		{
			get { return MediaTs; }
			set { MediaTs = value; }
		}

		[Ignore]
		public override DateTime TimeStamp
		{
			get { return MediaDt; }
			set { MediaDt = value; }
		}

		[Ignore]
		public override Guid UserStamp
		{
			get { return MediaUs; }
			set { MediaUs = value; }
		}

		[Ignore]
		public override eMedicalType MedicalType
		{
			get { return eMedicalType.Media; }
		}
		#endregion

		[Ignore]
		public override bool ContainsHealthData
		{
			get { return false; }
		}

		public eDocFormat Format
		{
			// The format is recomputed from Extension on every read; the constructor sets
			// Extension to an empty string so this call never receives null from a new instance.
			get { return eDocFormatHelper.FromExtension(Extension); }
		}

		public bool IsStatic
		{
			get
			{
				return false;
			}
		}

		#region constructor
		public Media()
		{
			Extension = "";
			// This date is the default for a media that has not been given a creation date yet.
			CreationDate = new DateTime( 1899, 12, 31 );
		}

		public Media( Media _rhs )
			: this()
		{
			// The constructor has just run this(), so MediaTs is still null here and the checks
			// below only assign the source array when it is non-null. The array reference is
			// shared with the source, not cloned.
			MediaId = _rhs.MediaId;
			if( ( MediaTs == null && _rhs.MediaTs != null ) || ( MediaTs != null && _rhs.MediaTs == null ) )
			{
				MediaTs = _rhs.MediaTs;
			}
			else if( _rhs.MediaTs != null && MediaTs != null && !MediaTs.SequenceEqual( _rhs.MediaTs ) )
			{
				MediaTs = _rhs.MediaTs;
			}
			MediaUs = _rhs.MediaUs;
			MediaDt = _rhs.MediaDt;
			OwnerId = _rhs.OwnerId;
			FileName = _rhs.FileName;
			Extension = _rhs.Extension;
			State = _rhs.State;
			CreationDate = _rhs.CreationDate;
			Purpose = _rhs.Purpose;
			CreatorId = _rhs.CreatorId;
		}
		#endregion

		#region copy
		/// <summary>
		/// Returns true when any compared value differed. A timestamp difference counts as a change
		/// only when _includeTimeStampChanges is set, so a server version bump alone can be applied
		/// without marking the row dirty.
		/// </summary>
		protected override bool InitWith( Media _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges )
		{
			bool changed = base.InitWith( _rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges );
			if( _includeMedicalProperties )
			{
				if( MediaId != _rhs.MediaId ) { MediaId = _rhs.MediaId; changed = true; }
				if( ( MediaTs == null && _rhs.MediaTs != null ) || ( MediaTs != null && _rhs.MediaTs == null ) )
				{
					this.MediaTs = _rhs.MediaTs;
					changed |= _includeTimeStampChanges;
				}
				else if( _rhs.MediaTs != null && MediaTs != null && !MediaTs.SequenceEqual( _rhs.MediaTs ) )
				{
					this.MediaTs = _rhs.MediaTs;
					changed |= _includeTimeStampChanges;
				}
				// An empty user stamp in the source never overwrites a known local user.
				if( MediaUs != _rhs.MediaUs && _rhs.MediaUs != Guid.Empty ) { MediaUs = _rhs.MediaUs; changed = true; }
				// Subtracting the Millisecond component makes values that differ only in whole
				// milliseconds compare equal, e.g. 10:00:00.250 and 10:00:00.900. The stored value
				// is still replaced by the source value whenever they differ beyond that.
				if( MediaDt.AddMilliseconds( -MediaDt.Millisecond ) != _rhs.MediaDt.AddMilliseconds( -_rhs.MediaDt.Millisecond ) ) { MediaDt = _rhs.MediaDt; changed = true; }
			}
			if( OwnerId != _rhs.OwnerId ) { OwnerId = _rhs.OwnerId; changed = true; }
			if( FileName != _rhs.FileName ) { FileName = _rhs.FileName; changed = true; }
			if( Extension != _rhs.Extension ) { Extension = _rhs.Extension; changed = true; }
			if( State != _rhs.State ) { State = _rhs.State; changed = true; }
			if( CreationDate.AddMilliseconds( -CreationDate.Millisecond ) != _rhs.CreationDate.AddMilliseconds( -_rhs.CreationDate.Millisecond ) ) { CreationDate = _rhs.CreationDate; changed = true; }
			if( Purpose != _rhs.Purpose ) { Purpose = _rhs.Purpose; changed = true; }
			if( CreatorId != _rhs.CreatorId ) { CreatorId = _rhs.CreatorId; changed = true; }
			// A request for navigation properties always reports a change, even though Media has
			// none to copy.
			if( _includeNavigationProperties ) changed = true;
			return changed;
		}
		#endregion

		#region Merge
		/// <summary>
		/// Three-way merge per column. The local edit is kept only when it differs from the
		/// historical value and the server value still equals the historical one. In every other
		/// case, including a conflict where both sides changed, the server value wins. CreationDate
		/// is compared exactly here, without the millisecond truncation used in InitWith and
		/// IsSame.
		/// </summary>
		protected override void Merge( Media _historycalEntity, Media _updatedEntity, Media _editedEntity )
		{
			base.Merge( _historycalEntity, _updatedEntity, _editedEntity );
			//si les objets serveurs ou client. ont les mêmes état d'origine, on prend celui de client. qui a plus de chance de ne pas etre null
			// maintenat les proprietes
			if( _historycalEntity.OwnerId != _editedEntity.OwnerId )
			{
				//Si la valeur du serveur est statique, on prend celle du client.
				if( _historycalEntity.OwnerId == _updatedEntity.OwnerId )
					OwnerId = _editedEntity.OwnerId;
				//cas général, on prend celyu du serveur qui est déja valable.
				else
					OwnerId = _updatedEntity.OwnerId;
			}
			else
				OwnerId = _updatedEntity.OwnerId;
			//si les objets serveurs ou client. ont les mêmes état d'origine, on prend celui de client. qui a plus de chance de ne pas etre null
			if( _historycalEntity.FileName != _editedEntity.FileName )
			{
				//Si la valeur du serveur est statique, on prend celle du client.
				if( _historycalEntity.FileName == _updatedEntity.FileName )
					FileName = _editedEntity.FileName;
				//cas général, on prend celyu du serveur qui est déja valable.
				else
					FileName = _updatedEntity.FileName;
			}
			else
				FileName = _updatedEntity.FileName;
			//si les objets serveurs ou client. ont les mêmes état d'origine, on prend celui de client. qui a plus de chance de ne pas etre null
			if( _historycalEntity.Extension != _editedEntity.Extension )
			{
				//Si la valeur du serveur est statique, on prend celle du client.
				if( _historycalEntity.Extension == _updatedEntity.Extension )
					Extension = _editedEntity.Extension;
				//cas général, on prend celyu du serveur qui est déja valable.
				else
					Extension = _updatedEntity.Extension;
			}
			else
				Extension = _updatedEntity.Extension;
			//si les objets serveurs ou client. ont les mêmes état d'origine, on prend celui de client. qui a plus de chance de ne pas etre null
			if( _historycalEntity.State != _editedEntity.State )
			{
				//Si la valeur du serveur est statique, on prend celle du client.
				if( _historycalEntity.State == _updatedEntity.State )
					State = _editedEntity.State;
				//cas général, on prend celyu du serveur qui est déja valable.
				else
					State = _updatedEntity.State;
			}
			else
				State = _updatedEntity.State;
			//si les objets serveurs ou client. ont les mêmes état d'origine, on prend celui de client. qui a plus de chance de ne pas etre null
			if( _historycalEntity.CreationDate != _editedEntity.CreationDate )
			{
				//Si la valeur du serveur est statique, on prend celle du client.
				if( _historycalEntity.CreationDate == _updatedEntity.CreationDate )
					CreationDate = _editedEntity.CreationDate;
				//cas général, on prend celyu du serveur qui est déja valable.
				else
					CreationDate = _updatedEntity.CreationDate;
			}
			else
				CreationDate = _updatedEntity.CreationDate;
			//si les objets serveurs ou client. ont les mêmes état d'origine, on prend celui de client. qui a plus de chance de ne pas etre null
			if( _historycalEntity.Purpose != _editedEntity.Purpose )
			{
				//Si la valeur du serveur est statique, on prend celle du client.
				if( _historycalEntity.Purpose == _updatedEntity.Purpose )
					Purpose = _editedEntity.Purpose;
				//cas général, on prend celyu du serveur qui est déja valable.
				else
					Purpose = _updatedEntity.Purpose;
			}
			else
				Purpose = _updatedEntity.Purpose;
			//si les objets serveurs ou client. ont les mêmes état d'origine, on prend celui de client. qui a plus de chance de ne pas etre null
			if( _historycalEntity.CreatorId != _editedEntity.CreatorId )
			{
				//Si la valeur du serveur est statique, on prend celle du client.
				if( _historycalEntity.CreatorId == _updatedEntity.CreatorId )
					CreatorId = _editedEntity.CreatorId;
				//cas général, on prend celyu du serveur qui est déja valable.
				else
					CreatorId = _updatedEntity.CreatorId;
			}
			else
				CreatorId = _updatedEntity.CreatorId;
		}
		#endregion

		#region IsSame
		/// <summary>
		/// The identity and timestamp columns are compared only when _includeMedicalProperties is
		/// set. Two byte arrays match when both are null or both hold the same bytes. Dates are
		/// compared with their millisecond component dropped, the same way as in InitWith.
		/// </summary>
		public override bool IsSame( Media _rhs, bool _includeMedicalProperties )
		{
			if( !base.IsSame( _rhs, _includeMedicalProperties ) ) return false;
			if( _includeMedicalProperties )
			{
				if( MediaId != _rhs.MediaId ) return false;
				if( MediaTs == null && _rhs.MediaTs != null || MediaTs != null && _rhs.MediaTs == null ) return false;
				if( MediaTs != null && _rhs.MediaTs != null && !MediaTs.SequenceEqual( _rhs.MediaTs ) ) return false;
				if( MediaUs != _rhs.MediaUs ) return false;
				if( MediaDt.AddMilliseconds( -MediaDt.Millisecond ) != _rhs.MediaDt.AddMilliseconds( -_rhs.MediaDt.Millisecond ) ) return false;
			}
			if( OwnerId != _rhs.OwnerId ) return false;
			if( FileName != _rhs.FileName ) return false;
			if( Extension != _rhs.Extension ) return false;
			if( State != _rhs.State ) return false;
			if( CreationDate.AddMilliseconds( -CreationDate.Millisecond ) != _rhs.CreationDate.AddMilliseconds( -_rhs.CreationDate.Millisecond ) ) return false;
			if( Purpose != _rhs.Purpose ) return false;
			if( CreatorId != _rhs.CreatorId ) return false;
			return true;
		}
		#endregion

		#region Database columns
		/// <summary>
		///JSon mapping : MediaId <= mediaId
		/// </summary>
		public Guid MediaId { get; set; }

		/// <summary>
		///JSon mapping : Ts <= ts
		/// </summary>
		public byte[] MediaTs { get; set; }

		/// <summary>
		///JSon mapping : Us <= us
		/// </summary>
		public Guid MediaUs { get; set; }

		/// <summary>
		///JSon mapping : Dt <= dt
		/// </summary>
		public DateTime MediaDt { get; set; }

		/// <summary>
		///JSon mapping : OwnerId <= ownerId
		/// </summary>
		public Guid OwnerId { get; set; }

		/// <summary>
		///JSon mapping : FileName <= fileName
		/// </summary>
		public Guid? FileName { get; set; }

		/// <summary>
		///JSon mapping : Extension <= extension
		/// </summary>
		[DisplayFormat( ConvertEmptyStringToNull = false )]
		public string Extension { get; set; }

		/// <summary>
		///JSon mapping : State <= state
		/// </summary>
		public eMediaState State { get; set; }

		/// <summary>
		///JSon mapping : CreationDate <= creationDate
		/// </summary>
		public DateTime CreationDate { get; set; }

		/// <summary>
		///JSon mapping : Purpose <= purpose
		/// </summary>
		public eMediaPurpose Purpose { get; set; }

		/// <summary>
		///JSon mapping : CreatorId <= creatorId
		/// </summary>
		public Guid? CreatorId { get; set; }
		#endregion

		#region Property Navigation Property
		protected override IEnumerable< IEnumerable< IStructuredEntity > > NavigationCollections
		{
			// Media has no child collections, so these getters return empty sequences rather than
			// null.
			get { return new IEnumerable< IStructuredEntity >[0]; }
		}
		protected override IEnumerable< NavigationProperty > NavigationProperties
		{
			get
			{
				return new NavigationProperty[]
				       	{
				       	};
			}
		}
		#endregion
	}
}
