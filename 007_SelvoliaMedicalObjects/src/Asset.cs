/*
 * Maps an asset record to the SQLite table "Asset" and supplies the per-field copying,
 * change-detecting update, three-way merge and equality that its EvbeTecMobileObject base works
 * through. InitWith and IsSame follow the same comparison rules. Dates are compared with their
 * millisecond part removed, the AssetTs byte array is compared by content, and nullable values are
 * compared so that two nulls match. Merge picks each field from a common historical copy, an
 * incoming updated copy and a locally edited copy. The base type's Id, TimeStamp, TimeStampDatas
 * and UserStamp are redirected to the AssetId, AssetDt, AssetTs and AssetUs columns. Each
 * navigation entry pairs a related object with its foreign-key Guid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

using SQLite;

using Selvolia;
using Selvolia.Data.Entity;
using Selvolia.Medical;

namespace Selvolia.Medical.Objects
{
    [SQLite.Table( "Asset" )]
    public partial class Asset : EvbeTecMobileObject< Asset >
    {
        /// <summary>
        /// Starts with an empty Name, a PurchaseDate of 31 December 1899 and an empty depreciation
        /// set, so a new instance has neither a null Name nor a null AssetDepreciations.
        /// </summary>
        public Asset()
        {
            Name = "";
            PurchaseDate = new System.DateTime( 1899 , 12 , 31 );

            AssetDepreciations = new HashSet< AssetDepreciation >();
        }

        /// <summary>
        /// Copies every stored column from _rhs but no related object; AssetDepreciations stays the
        /// empty set created by this().
        /// </summary>
        public Asset(Asset _rhs) : this()
        {
            AssetId = _rhs.AssetId;
            // Because this() leaves AssetTs null, only the first branch can apply here. It takes
            // _rhs.AssetTs when that is non-null, sharing the same array instance rather than
            // copying its bytes.
            if( ( ( AssetTs == null ) && ( _rhs.AssetTs != null ) ) ||
                ( ( AssetTs != null ) && ( _rhs.AssetTs == null ) ) )
            {
                AssetTs = _rhs.AssetTs;
            }
            else if( ( _rhs.AssetTs != null ) && ( AssetTs != null ) && ( AssetTs.SequenceEqual( _rhs.AssetTs  ) == false ) )
            {
                AssetTs = _rhs.AssetTs;
            }
            AssetUs = _rhs.AssetUs;
            AssetDt = _rhs.AssetDt;
            AccountancyId = _rhs.AccountancyId;
            Name = _rhs.Name;
            PurchaseDate = _rhs.PurchaseDate;
            PurchaseAmount = _rhs.PurchaseAmount;
            DepreciationMode = _rhs.DepreciationMode;
            DepreciationDuration = _rhs.DepreciationDuration;
            DepreciationRate = _rhs.DepreciationRate;
            DepreciationBaseAmount = _rhs.DepreciationBaseAmount;
            DepreciationAccountId = _rhs.DepreciationAccountId;
            ExpenseAccountId = _rhs.ExpenseAccountId;
            Sold = _rhs.Sold;
            SoldToPrivatePatrimony = _rhs.SoldToPrivatePatrimony;
            SaleDate = _rhs.SaleDate;
            SaleAmount = _rhs.SaleAmount;
            SaleAccountancyWritingId = _rhs.SaleAccountancyWritingId;
            OutputAccountancyWritingId = _rhs.OutputAccountancyWritingId;
            ShortTermGainAmount = _rhs.ShortTermGainAmount;
            LongTermGainAmount = _rhs.LongTermGainAmount;
            ShortTermLossAmount = _rhs.ShortTermLossAmount;
            LongTermLossAmount = _rhs.LongTermLossAmount;
        }

        /// <summary>
        /// Brings this instance in line with _rhs one field at a time. Fields that already match
        /// are left alone. Returns true when the base call or any field here reported a change, so
        /// callers can tell whether anything was actually updated.
        /// </summary>
        protected override bool InitWith( Asset _rhs ,
        		                          bool   _includeNavigationProperties ,
                                          bool   _includeMedicalProperties ,
                                          bool   _includeTimeStampChanges )
        {
            // The base result is the starting value, so a change the base reports stays reported
            // even if every field below matches.
            bool l_Inited = base.InitWith( _rhs ,
                                           _includeNavigationProperties  ,
                                           _includeMedicalProperties ,
                                           _includeTimeStampChanges);

            // AssetId and the three stamp columns are compared and copied only when
            // _includeMedicalProperties is set.
            if( _includeMedicalProperties )
            {
                // A different AssetId always counts as a change, whatever _includeTimeStampChanges
                // says.
                if( AssetId != _rhs.AssetId )
                {
                    AssetId = _rhs.AssetId;
                    l_Inited = true;
                }
                // Timestamps differ when only one side is null or when both arrays hold different
                // bytes. The new value is copied in either case but counts as a change only when
                // _includeTimeStampChanges is true.
                if( ( ( AssetTs == null ) && ( _rhs.AssetTs != null ) ) ||
                    ( ( AssetTs != null ) && ( _rhs.AssetTs == null ) ) )
                {
                    AssetTs = _rhs.AssetTs;
                    l_Inited |= _includeTimeStampChanges;
                }
                else if( ( _rhs.AssetTs != null ) && ( AssetTs != null ) && ( AssetTs.SequenceEqual( _rhs.AssetTs  ) == false ) )
                {
                    AssetTs = _rhs.AssetTs;
                    l_Inited |= _includeTimeStampChanges;
                }
                // An empty Guid from _rhs never overwrites the user stamp, so a source without one
                // leaves the current AssetUs in place and reports nothing.
                if( AssetUs != _rhs.AssetUs && _rhs.AssetUs != System.Guid.Empty )
                {
                    AssetUs = _rhs.AssetUs;
                    l_Inited = true;
                }
                // Removes the millisecond component on both sides before comparing, so
                // 10:00:00.250 and 10:00:00.900 are equal and AssetDt keeps its own value.
                if( AssetDt.AddMilliseconds( -(double) AssetDt.Millisecond ) != _rhs.AssetDt.AddMilliseconds( -(double) _rhs.AssetDt.Millisecond ) )
                {
                    AssetDt = _rhs.AssetDt;
                    l_Inited = true;
                }
            }
            // The remaining stored columns are compared on every call, whatever the flags.
            if( AccountancyId != _rhs.AccountancyId )
            {
                AccountancyId = _rhs.AccountancyId;
                l_Inited = true;
            }
            if( Name != _rhs.Name )
            {
                Name = _rhs.Name;
                l_Inited = true;
            }
            // Same millisecond-free comparison as AssetDt. When it differs, the full value
            // including milliseconds is copied.
            if( PurchaseDate.AddMilliseconds( -(double) PurchaseDate.Millisecond ) != _rhs.PurchaseDate.AddMilliseconds( -(double) _rhs.PurchaseDate.Millisecond ) )
            {
                PurchaseDate = _rhs.PurchaseDate;
                l_Inited = true;
            }
            if( PurchaseAmount != _rhs.PurchaseAmount )
            {
                PurchaseAmount = _rhs.PurchaseAmount;
                l_Inited = true;
            }
            if( DepreciationMode != _rhs.DepreciationMode )
            {
                DepreciationMode = _rhs.DepreciationMode;
                l_Inited = true;
            }
            // Both sides are widened to int?, so two null durations are equal, while null against
            // any duration, 0 included, is a change.
            if( ( (int?) DepreciationDuration ?? default( int? ) ) != ( (int?) _rhs.DepreciationDuration ?? default( int? ) ) )
            {
                DepreciationDuration = _rhs.DepreciationDuration;
                l_Inited = true;
            }
            // Lifted decimal? comparison: null equals null but differs from every amount,
            // including 0.
            if( DepreciationRate != _rhs.DepreciationRate )
            {
                DepreciationRate = _rhs.DepreciationRate;
                l_Inited = true;
            }
            if( DepreciationBaseAmount != _rhs.DepreciationBaseAmount )
            {
                DepreciationBaseAmount = _rhs.DepreciationBaseAmount;
                l_Inited = true;
            }
            if( DepreciationAccountId != _rhs.DepreciationAccountId )
            {
                DepreciationAccountId = _rhs.DepreciationAccountId;
                l_Inited = true;
            }
            if( ExpenseAccountId != _rhs.ExpenseAccountId )
            {
                ExpenseAccountId = _rhs.ExpenseAccountId;
                l_Inited = true;
            }
            if( Sold != _rhs.Sold )
            {
                Sold = _rhs.Sold;
                l_Inited = true;
            }
            if( SoldToPrivatePatrimony != _rhs.SoldToPrivatePatrimony )
            {
                SoldToPrivatePatrimony = _rhs.SoldToPrivatePatrimony;
                l_Inited = true;
            }
            // A null SaleDate is compared as null, and otherwise milliseconds are dropped as for
            // PurchaseDate, so null against any date is a change.
            if( ( ( SaleDate == null ) ? (DateTime?) null : SaleDate.Value.AddMilliseconds( -(double) SaleDate.Value.Millisecond ) ) != ( ( _rhs.SaleDate == null ) ? (DateTime?) null : _rhs.SaleDate.Value.AddMilliseconds( -(double) _rhs.SaleDate.Value.Millisecond ) ) )
            {
                SaleDate = _rhs.SaleDate;
                l_Inited = true;
            }
            if( SaleAmount != _rhs.SaleAmount )
            {
                SaleAmount = _rhs.SaleAmount;
                l_Inited = true;
            }
            if( SaleAccountancyWritingId != _rhs.SaleAccountancyWritingId )
            {
                SaleAccountancyWritingId = _rhs.SaleAccountancyWritingId;
                l_Inited = true;
            }
            if( OutputAccountancyWritingId != _rhs.OutputAccountancyWritingId )
            {
                OutputAccountancyWritingId = _rhs.OutputAccountancyWritingId;
                l_Inited = true;
            }
            if( ShortTermGainAmount != _rhs.ShortTermGainAmount )
            {
                ShortTermGainAmount = _rhs.ShortTermGainAmount;
                l_Inited = true;
            }
            if( LongTermGainAmount != _rhs.LongTermGainAmount )
            {
                LongTermGainAmount = _rhs.LongTermGainAmount;
                l_Inited = true;
            }
            if( ShortTermLossAmount != _rhs.ShortTermLossAmount )
            {
                ShortTermLossAmount = _rhs.ShortTermLossAmount;
                l_Inited = true;
            }
            if( LongTermLossAmount != _rhs.LongTermLossAmount )
            {
                LongTermLossAmount = _rhs.LongTermLossAmount;
                l_Inited = true;
            }

            // With navigation properties requested, the result is true even when the related
            // objects are the same ones. AssetDepreciations receives the very collection instance
            // held by _rhs.
            if( _includeNavigationProperties )
            {
                l_Inited = true;
                AssetDepreciations = _rhs.AssetDepreciations;
                DepreciationAccount = _rhs.DepreciationAccount;
                ExpenseAccount = _rhs.ExpenseAccount;
                Accountancy = _rhs.Accountancy;
                OutputAccountancyWriting = _rhs.OutputAccountancyWriting;
                SaleAccountancyWriting = _rhs.SaleAccountancyWriting;
            }

            return ( l_Inited );
        }

        /// <summary>
        /// Performs a three-way merge into this instance: _historycalEntity is the common starting
        /// point, _editedEntity holds the local change and _updatedEntity the incoming one. For
        /// each field the edited value wins only when it differs from history while the updated
        /// value still equals history. In every other case, including both sides changing, the
        /// updated value is taken. AssetId, the stamp columns and the related objects are not set
        /// here.
        /// </summary>
        protected override void Merge( Asset _historycalEntity , Asset _updatedEntity , Asset _editedEntity )
        {
            // The base merge runs before any field below is assigned.
            base.Merge( _historycalEntity , _updatedEntity , _editedEntity );

            if( _historycalEntity.AccountancyId != _editedEntity.AccountancyId )
            {
                if( _historycalEntity.AccountancyId == _updatedEntity.AccountancyId )
                    AccountancyId = _editedEntity.AccountancyId;
                else
                    AccountancyId = _updatedEntity.AccountancyId;
            }
            else
                AccountancyId = _updatedEntity.AccountancyId;
            // Name history "A", edited "B", updated "A" gives "B"; with updated "C" the result is
            // "C" and the local edit is dropped.
            if( _historycalEntity.Name != _editedEntity.Name )
            {
                if( _historycalEntity.Name == _updatedEntity.Name)
                    Name = _editedEntity.Name;
                else
                    Name = _updatedEntity.Name;
            }
            else
                Name = _updatedEntity.Name;
            // Unlike InitWith and IsSame, dates are compared with their milliseconds here, so an
            // edited copy differing only in milliseconds counts as an edit.
            if( _historycalEntity.PurchaseDate != _editedEntity.PurchaseDate )
            {
                if( _historycalEntity.PurchaseDate == _updatedEntity.PurchaseDate )
                    PurchaseDate = _editedEntity.PurchaseDate;
                else
                    PurchaseDate = _updatedEntity.PurchaseDate;
            }
            else
                PurchaseDate = _updatedEntity.PurchaseDate;
            if( _historycalEntity.PurchaseAmount != _editedEntity.PurchaseAmount )
            {
                if( _historycalEntity.PurchaseAmount == _updatedEntity.PurchaseAmount)
                    PurchaseAmount = _editedEntity.PurchaseAmount;
                else
                    PurchaseAmount = _updatedEntity.PurchaseAmount;
            }
            else
                PurchaseAmount = _updatedEntity.PurchaseAmount;
            if( _historycalEntity.DepreciationMode != _editedEntity.DepreciationMode )
            {
                if( _historycalEntity.DepreciationMode == _updatedEntity.DepreciationMode)
                    DepreciationMode = _editedEntity.DepreciationMode;
                else
                    DepreciationMode = _updatedEntity.DepreciationMode;
            }
            else
                DepreciationMode = _updatedEntity.DepreciationMode;
            // The same int? widening as in InitWith, so two null durations count as unchanged.
            if( ( (int?) _historycalEntity.DepreciationDuration ?? default( int? ) ) != ( (int?) _editedEntity.DepreciationDuration ?? default( int? ) ) )
            {
                if( ( (int?) _historycalEntity.DepreciationDuration ?? default( int? ) ) == ( (int?) _updatedEntity.DepreciationDuration ?? default( int? ) ) )
                    DepreciationDuration = _editedEntity.DepreciationDuration;
                else
                    DepreciationDuration = _updatedEntity.DepreciationDuration;
            }
            else
                DepreciationDuration = _updatedEntity.DepreciationDuration;
            if( _historycalEntity.DepreciationRate != _editedEntity.DepreciationRate )
            {
                if( _historycalEntity.DepreciationRate == _updatedEntity.DepreciationRate)
                    DepreciationRate = _editedEntity.DepreciationRate;
                else
                    DepreciationRate = _updatedEntity.DepreciationRate;
            }
            else
                DepreciationRate = _updatedEntity.DepreciationRate;
            if( _historycalEntity.DepreciationBaseAmount != _editedEntity.DepreciationBaseAmount )
            {
                if( _historycalEntity.DepreciationBaseAmount == _updatedEntity.DepreciationBaseAmount)
                    DepreciationBaseAmount = _editedEntity.DepreciationBaseAmount;
                else
                    DepreciationBaseAmount = _updatedEntity.DepreciationBaseAmount;
            }
            else
                DepreciationBaseAmount = _updatedEntity.DepreciationBaseAmount;
            if( _historycalEntity.DepreciationAccountId != _editedEntity.DepreciationAccountId )
            {
                if( _historycalEntity.DepreciationAccountId == _updatedEntity.DepreciationAccountId )
                    DepreciationAccountId = _editedEntity.DepreciationAccountId;
                else
                    DepreciationAccountId = _updatedEntity.DepreciationAccountId;
            }
            else
                DepreciationAccountId = _updatedEntity.DepreciationAccountId;
            if( _historycalEntity.ExpenseAccountId != _editedEntity.ExpenseAccountId )
            {
                if( _historycalEntity.ExpenseAccountId == _updatedEntity.ExpenseAccountId )
                    ExpenseAccountId = _editedEntity.ExpenseAccountId;
                else
                    ExpenseAccountId = _updatedEntity.ExpenseAccountId;
            }
            else
                ExpenseAccountId = _updatedEntity.ExpenseAccountId;
            if( _historycalEntity.Sold != _editedEntity.Sold )
            {
                if( _historycalEntity.Sold == _updatedEntity.Sold)
                    Sold = _editedEntity.Sold;
                else
                    Sold = _updatedEntity.Sold;
            }
            else
                Sold = _updatedEntity.Sold;
            if( _historycalEntity.SoldToPrivatePatrimony != _editedEntity.SoldToPrivatePatrimony )
            {
                if( _historycalEntity.SoldToPrivatePatrimony == _updatedEntity.SoldToPrivatePatrimony)
                    SoldToPrivatePatrimony = _editedEntity.SoldToPrivatePatrimony;
                else
                    SoldToPrivatePatrimony = _updatedEntity.SoldToPrivatePatrimony;
            }
            else
                SoldToPrivatePatrimony = _updatedEntity.SoldToPrivatePatrimony;
            // Uses lifted DateTime? comparison: a sale date cleared only in the edited copy is
            // kept as null when the updated copy still matches history.
            if( _historycalEntity.SaleDate != _editedEntity.SaleDate )
            {
                if( _historycalEntity.SaleDate == _updatedEntity.SaleDate )
                    SaleDate = _editedEntity.SaleDate;
                else
                    SaleDate = _updatedEntity.SaleDate;
            }
            else
                SaleDate = _updatedEntity.SaleDate;
            if( _historycalEntity.SaleAmount != _editedEntity.SaleAmount )
            {
                if( _historycalEntity.SaleAmount == _updatedEntity.SaleAmount)
                    SaleAmount = _editedEntity.SaleAmount;
                else
                    SaleAmount = _updatedEntity.SaleAmount;
            }
            else
                SaleAmount = _updatedEntity.SaleAmount;
            if( _historycalEntity.SaleAccountancyWritingId != _editedEntity.SaleAccountancyWritingId )
            {
                if( _historycalEntity.SaleAccountancyWritingId == _updatedEntity.SaleAccountancyWritingId )
                    SaleAccountancyWritingId = _editedEntity.SaleAccountancyWritingId;
                else
                    SaleAccountancyWritingId = _updatedEntity.SaleAccountancyWritingId;
            }
            else
                SaleAccountancyWritingId = _updatedEntity.SaleAccountancyWritingId;
            if( _historycalEntity.OutputAccountancyWritingId != _editedEntity.OutputAccountancyWritingId )
            {
                if( _historycalEntity.OutputAccountancyWritingId == _updatedEntity.OutputAccountancyWritingId )
                    OutputAccountancyWritingId = _editedEntity.OutputAccountancyWritingId;
                else
                    OutputAccountancyWritingId = _updatedEntity.OutputAccountancyWritingId;
            }
            else
                OutputAccountancyWritingId = _updatedEntity.OutputAccountancyWritingId;
            if( _historycalEntity.ShortTermGainAmount != _editedEntity.ShortTermGainAmount )
            {
                if( _historycalEntity.ShortTermGainAmount == _updatedEntity.ShortTermGainAmount)
                    ShortTermGainAmount = _editedEntity.ShortTermGainAmount;
                else
                    ShortTermGainAmount = _updatedEntity.ShortTermGainAmount;
            }
            else
                ShortTermGainAmount = _updatedEntity.ShortTermGainAmount;
            if( _historycalEntity.LongTermGainAmount != _editedEntity.LongTermGainAmount )
            {
                if( _historycalEntity.LongTermGainAmount == _updatedEntity.LongTermGainAmount)
                    LongTermGainAmount = _editedEntity.LongTermGainAmount;
                else
                    LongTermGainAmount = _updatedEntity.LongTermGainAmount;
            }
            else
                LongTermGainAmount = _updatedEntity.LongTermGainAmount;
            if( _historycalEntity.ShortTermLossAmount != _editedEntity.ShortTermLossAmount )
            {
                if( _historycalEntity.ShortTermLossAmount == _updatedEntity.ShortTermLossAmount)
                    ShortTermLossAmount = _editedEntity.ShortTermLossAmount;
                else
                    ShortTermLossAmount = _updatedEntity.ShortTermLossAmount;
            }
            else
                ShortTermLossAmount = _updatedEntity.ShortTermLossAmount;
            if( _historycalEntity.LongTermLossAmount != _editedEntity.LongTermLossAmount )
            {
                if( _historycalEntity.LongTermLossAmount == _updatedEntity.LongTermLossAmount)
                    LongTermLossAmount = _editedEntity.LongTermLossAmount;
                else
                    LongTermLossAmount = _updatedEntity.LongTermLossAmount;
            }
            else
                LongTermLossAmount = _updatedEntity.LongTermLossAmount;

        }

        /// <summary>
        /// Returns false at the first differing field after the base check, and true only when
        /// every compared field matches. Related objects and AssetDepreciations are not compared.
        /// </summary>
        public override bool IsSame( Asset _rhs , bool _includeMedicalProperties )
        {
            // If the base comparison fails, none of the fields here are examined.
            if( base.IsSame( _rhs , _includeMedicalProperties ) == false )
                return ( false );

            if( _includeMedicalProperties )
            {
                if( AssetId != _rhs.AssetId )
                    return ( false );
                // Two null timestamps match; one null against a set array, or arrays with
                // different bytes, do not.
                if( ( ( AssetTs != null ) && ( _rhs.AssetTs == null ) ) ||
                    ( ( AssetTs == null ) && ( _rhs.AssetTs != null ) ) ||
                    ( ( AssetTs != null ) && ( _rhs.AssetTs != null ) && ( AssetTs.SequenceEqual( _rhs.AssetTs ) == false ) ) )
                    return ( false );
                // Unlike InitWith, an empty AssetUs on _rhs is not skipped, so it makes the two
                // differ from an instance that has a user stamp.
                if( AssetUs != _rhs.AssetUs )
                    return ( false );
                // Milliseconds are ignored, as in InitWith.
                if( AssetDt.AddMilliseconds( -(double) AssetDt.Millisecond ) != _rhs.AssetDt.AddMilliseconds( -(double) _rhs.AssetDt.Millisecond ) )
                    return ( false );
            }
            if( AccountancyId != _rhs.AccountancyId )
                return ( false );
            if( Name != _rhs.Name )
                return ( false );
            if( PurchaseDate.AddMilliseconds( -(double) PurchaseDate.Millisecond ) != _rhs.PurchaseDate.AddMilliseconds( -(double) _rhs.PurchaseDate.Millisecond ) )
                return ( false );
            if( PurchaseAmount != _rhs.PurchaseAmount )
                return ( false );
            if( DepreciationMode != _rhs.DepreciationMode )
                return ( false );
            // Null durations on both sides match; null against any value does not.
            if( ( (int?) DepreciationDuration ?? default( int? ) ) != ( (int?) _rhs.DepreciationDuration ?? default( int? ) ) )
                return ( false );
            if( DepreciationRate != _rhs.DepreciationRate )
                return ( false );
            if( DepreciationBaseAmount != _rhs.DepreciationBaseAmount )
                return ( false );
            if( DepreciationAccountId != _rhs.DepreciationAccountId )
                return ( false );
            if( ExpenseAccountId != _rhs.ExpenseAccountId )
                return ( false );
            if( Sold != _rhs.Sold )
                return ( false );
            if( SoldToPrivatePatrimony != _rhs.SoldToPrivatePatrimony )
                return ( false );
            // Both null match, one null does not, and otherwise dates are compared without
            // milliseconds.
            if( ( ( SaleDate == null ) ? (DateTime?) null : SaleDate.Value.AddMilliseconds( -(double) SaleDate.Value.Millisecond ) ) != ( ( _rhs.SaleDate == null ) ? (DateTime?) null : _rhs.SaleDate.Value.AddMilliseconds( -(double) _rhs.SaleDate.Value.Millisecond ) ) )
                return ( false );
            if( SaleAmount != _rhs.SaleAmount )
                return ( false );
            if( SaleAccountancyWritingId != _rhs.SaleAccountancyWritingId )
                return ( false );
            if( OutputAccountancyWritingId != _rhs.OutputAccountancyWritingId )
                return ( false );
            if( ShortTermGainAmount != _rhs.ShortTermGainAmount )
                return ( false );
            if( LongTermGainAmount != _rhs.LongTermGainAmount )
                return ( false );
            if( ShortTermLossAmount != _rhs.ShortTermLossAmount )
                return ( false );
            if( LongTermLossAmount != _rhs.LongTermLossAmount )
                return ( false );

            return ( true );
        }

        /// <summary>
        /// Stored key column, also read and written through the Id override.
        /// </summary>
        public Guid AssetId { get; set; }

        //
        //  AssetTs
        //

        public byte[] AssetTs { get; set; }

        /// <summary>
        /// Stored user stamp, exposed as UserStamp; InitWith never copies an empty value into it.
        /// </summary>
        public Guid AssetUs { get; set; }

        /// <summary>
        /// Stored timestamp exposed as TimeStamp; every comparison in this class ignores its
        /// milliseconds.
        /// </summary>
        public DateTime AssetDt { get; set; }

        /// <summary>
        /// Foreign key that the Accountancy navigation entry writes through its id setter.
        /// </summary>
        public Guid? AccountancyId { get; set; }

        //
        //  Name
        //

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Name { get; set; }

        /// <summary>
        /// Its year is the first DepreciationYear in the schedule, and its month and day set the
        /// first-year proration.
        /// </summary>
        public DateTime PurchaseDate { get; set; }

        /// <summary>
        /// Starting carrying amount of the depreciation schedule.
        /// </summary>
        public decimal PurchaseAmount { get; set; }

        /// <summary>
        /// Selects straight-line or degressive calculation; NoDepreciation produces an empty
        /// schedule.
        /// </summary>
        public eAssetDepreciationMode DepreciationMode { get; set; }

        //
        //  DepreciationDuration
        //

        public Byte? DepreciationDuration { get; set; }

        /// <summary>
        /// A percentage, divided by 100 by the degressive calculation, which reads it through
        /// .Value.
        /// </summary>
        public decimal? DepreciationRate { get; set; }

        /// <summary>
        /// Subtracted from PurchaseAmount to seed the private depreciation series; schedule
        /// calculation reads it through .Value, so it has to be set before then.
        /// </summary>
        public decimal? DepreciationBaseAmount { get; set; }

        public Guid? DepreciationAccountId { get; set; }

        public Guid? ExpenseAccountId { get; set; }

        //
        //  Sold
        //

        public Boolean Sold { get; set; }

        /// <summary>
        /// Nullable, so it has three states; null and false compare as different.
        /// </summary>
        public Boolean? SoldToPrivatePatrimony { get; set; }

        public DateTime? SaleDate { get; set; }

        public decimal? SaleAmount { get; set; }

        public Guid? SaleAccountancyWritingId { get; set; }

        public Guid? OutputAccountancyWritingId { get; set; }

        /// <summary>
        /// The four gain and loss amounts are nullable, and comparison and merge treat null as
        /// distinct from 0.
        /// </summary>
        public decimal? ShortTermGainAmount { get; set; }

        public decimal? LongTermGainAmount { get; set; }

        public decimal? ShortTermLossAmount { get; set; }

        public decimal? LongTermLossAmount { get; set; }

        /// <summary>
        /// [Ignore] keeps the collection out of the table mapping, and the private setter means
        /// only the constructors and InitWith replace it.
        /// </summary>
        [IgnoreAttribute]
        public ICollection< AssetDepreciation > AssetDepreciations { get; private set; }

        //
        //  Internal Navigation Properties
        //

        [IgnoreAttribute]
        public Account DepreciationAccount { get; set; }

        /// <summary>
        /// Related object not stored in the table; its key is ExpenseAccountId, which the matching
        /// navigation entry keeps in step.
        /// </summary>
        [IgnoreAttribute]
        public Account ExpenseAccount { get; set; }

        /// <summary>
        /// Related object not stored in the table; its key is AccountancyId.
        /// </summary>
        [IgnoreAttribute]
        public Accountancy Accountancy { get; set; }

        /// <summary>
        /// Not stored; its key is OutputAccountancyWritingId.
        /// </summary>
        [IgnoreAttribute]
        public AccountancyWriting OutputAccountancyWriting { get; set; }

        /// <summary>
        /// Not stored; its key is SaleAccountancyWritingId.
        /// </summary>
        [IgnoreAttribute]
        public AccountancyWriting SaleAccountancyWriting { get; set; }

        //
        //  Code for handling Navigationcollections/List Objects:
        //

        protected override IEnumerable< IEnumerable< IStructuredEntity > > NavigationCollections
        {
            // Builds a new one-element array on each read, with AssetDepreciations as the only
            // child collection.
            get
            {
                return ( new System.Collections.Generic.IEnumerable< IStructuredEntity >[]
                {
                    AssetDepreciations
                } );
            }
        }

        //
        //  Code for handling Navigationproperties:
        //

        protected override IEnumerable< NavigationProperty > NavigationProperties
        {
            get
            {
                // Builds a new array on each read. Each entry bundles a setter for the related
                // object, a getter for it and a setter for its foreign key, covering
                // DepreciationAccount, ExpenseAccount, Accountancy, OutputAccountancyWriting and
                // SaleAccountancyWriting in that order. The object setters cast the incoming
                // entity, so an entity of another type throws InvalidCastException.
                return ( new NavigationProperty[]
                {
                    new NavigationProperty(
                        (_Entity) => this.DepreciationAccount = (Selvolia.Medical.Objects.Account) _Entity ,
                        () => this.DepreciationAccount ,
                        (_Id) => this.DepreciationAccountId = _Id
                    ) ,
                    new NavigationProperty(
                        (_Entity) => this.ExpenseAccount = (Selvolia.Medical.Objects.Account) _Entity ,
                        () => this.ExpenseAccount ,
                        (_Id) => this.ExpenseAccountId = _Id
                    ) ,
                    new NavigationProperty(
                        (_Entity) => this.Accountancy = (Selvolia.Medical.Objects.Accountancy) _Entity ,
                        () => this.Accountancy ,
                        (_Id) => this.AccountancyId = _Id
                    ) ,
                    new NavigationProperty(
                        (_Entity) => this.OutputAccountancyWriting = (Selvolia.Medical.Objects.AccountancyWriting) _Entity ,
                        () => this.OutputAccountancyWriting ,
                        (_Id) => this.OutputAccountancyWritingId = _Id
                    ) ,
                    new NavigationProperty(
                        (_Entity) => this.SaleAccountancyWriting = (Selvolia.Medical.Objects.AccountancyWriting) _Entity ,
                        () => this.SaleAccountancyWriting ,
                        (_Id) => this.SaleAccountancyWritingId = _Id
                    )
                } );
            }
        }

        /// <summary>
        /// The base identity is redirected to AssetId and marked [Ignore], so the table holds the
        /// value only once, in the AssetId column.
        /// </summary>
        [IgnoreAttribute]
        public override Guid Id { get { return ( AssetId ); } set { AssetId = value; } }

        /// <summary>
        /// Redirected to the AssetDt column.
        /// </summary>
        [IgnoreAttribute]
        public override DateTime TimeStamp { get { return ( AssetDt ); } set { AssetDt = value; } }

        /// <summary>
        /// Redirected to the AssetTs column; the same array instance is returned and stored.
        /// </summary>
        [IgnoreAttribute]
        public override byte[] TimeStampDatas { get { return ( AssetTs ); } set { AssetTs = value; } }

        /// <summary>
        /// Redirected to the AssetUs column.
        /// </summary>
        [IgnoreAttribute]
        public override Guid UserStamp { get { return ( AssetUs ); } set { AssetUs = value; } }

        /// <summary>
        /// Asset records report no health data.
        /// </summary>
        [IgnoreAttribute]
        public override bool ContainsHealthData { get { return ( false ); } }

        /// <summary>
        /// Type tag identifying this entity kind as Asset.
        /// </summary>
        [IgnoreAttribute]
        public override Selvolia.Medical.Objects.eMedicalType MedicalType { get { return ( Selvolia.Medical.Objects.eMedicalType.Asset ); } }
    }
}
