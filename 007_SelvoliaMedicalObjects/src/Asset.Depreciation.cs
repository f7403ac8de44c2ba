/*
 * Builds a year-by-year depreciation schedule for an asset from its purchase date, purchase amount
 * and depreciation settings. CalculateDepreciations loops over the years, starting with the
 * purchase year, and asks the straight-line or degressive calculator for each year's amount. It
 * subtracts that amount from the remaining carrying amount until nothing is left. Both calculators
 * pass the raw amount through CalculateRoundProratizedDepreciationAmount, which scales only the
 * first year by CalculateProrataRate and rounds to cents. They then pass it through
 * GetLimitedDepreciationAmount, which caps it at what remains. A second, private series is
 * computed alongside on PurchaseAmount minus DepreciationBaseAmount, but it does not decide when
 * the loop ends.
 */
using System;
using System.Collections.Generic;

using Selvolia.Medical;

namespace Selvolia.Medical.Objects
{
    public partial class Asset
    {
        //
        //  Private
        //

        private decimal RoundAmount( decimal _amount )
        {
            // Rounds to cents with midpoints going away from zero, so 0.125 becomes 0.13 rather
            // than the banker's-rounding result 0.12.
            return ( Math.Round( _amount , 2 , MidpointRounding.AwayFromZero ) );
        }

        /// <summary>
        /// Returns the share of the first year that is depreciated; 1 means a full year.
        /// </summary>
        private decimal CalculateProrataRate()
        {
            decimal l_prorataRate;

            switch( DepreciationMode )
            {
                case eAssetDepreciationMode.Straightline:
                    //
                    //  number of accountancy days between 01/01/<accountancyBeginDateYear> and 31/12/<accountancyBeginDateYear>
                    //
                    DateTime l_accountancyBegin = new DateTime( PurchaseDate.Year , 1 , 1 );
                    // The year length comes from the calendar, so a leap purchase year counts 366
                    // days.
                    DateTime l_accountancyEnd = l_accountancyBegin.AddMonths( 12 ).AddDays( -1 );
                    int l_numberOfAccountancyDays = ( l_accountancyEnd.AddDays( 1 ) - l_accountancyBegin ).Days;

                    //
                    //  number of accountancy days between <purchaseDate> and 31/12/<accountancyBeginDateYear>
                    //
                    int l_numberOfAccountancyUseDays = ( l_accountancyEnd.AddDays( 1 ) - PurchaseDate ).Days;

                    // Purchase on 1 July 2021: 184 use days (1 July to 31 December inclusive) over
                    // 365, about 0.5041.
                    l_prorataRate = (decimal) l_numberOfAccountancyUseDays / (decimal) l_numberOfAccountancyDays;
                    break;
                case eAssetDepreciationMode.Degressive:
                    // Counts whole months including the purchase month: July gives (12 - 7 + 1) /
                    // 12 = 0.5, and January gives 1.
                    l_prorataRate = (decimal) (12 - PurchaseDate.Month + 1) / (decimal) 12;

                    break;
                default:
                    // Any other mode value throws. CalculateDepreciations returns before reaching
                    // this for NoDepreciation.
                    throw new InvalidEnumException< eAssetDepreciationMode >( DepreciationMode );
            }

            return ( l_prorataRate );
        }

        private decimal CalculateRoundProratizedDepreciationAmount( decimal _depreciationAmount , int _depreciationYearIndex )
        {
            decimal l_depreciationAmount = _depreciationAmount;

            // Only the first schedule year is prorated; later years keep the full amount.
            if( _depreciationYearIndex == 0 )
            {
                decimal l_prorataRate = CalculateProrataRate();

                // A rate of exactly 1 leaves the amount unchanged, so a purchase on 1 January gets
                // a full first year.
                if( l_prorataRate < decimal.One )
                    l_depreciationAmount *= l_prorataRate;
            }

            // Rounding applies in every year, not only the prorated first one.
            return ( RoundAmount( l_depreciationAmount ) );
        }

        private decimal GetLimitedDepreciationAmount( decimal _restAmount, decimal _depreciationAmount )
        {
            // Returns the smaller value, so the final year takes exactly the remainder: a computed
            // 333.33 with 165.30 left yields 165.30.
            return( (_depreciationAmount > _restAmount) ? _restAmount : _depreciationAmount );
        }

        private decimal CalculateStraightlineDepreciationAmount( decimal _restAmount , decimal _purchaseAmount , int _depreciationYearIndex )
        {
            // Reading .Value throws InvalidOperationException when DepreciationDuration is null,
            // and a duration of 0 throws DivideByZeroException.
            decimal l_depreciationAmount = _purchaseAmount / (decimal) DepreciationDuration.Value;

            if( _depreciationYearIndex == 0 )
            {
                // Folds the cents lost by rounding the annual share into the first year: 1000 over
                // 3 years gives 333.33 × 3 = 999.99, so year 0 becomes 333.34 and the later years
                // 333.33.
                decimal l_correctionAmount =
                    _purchaseAmount - ( RoundAmount( l_depreciationAmount ) * (decimal) DepreciationDuration.Value );

                // A negative correction, as with 1000 over 6 years (166.67 × 6 = 1000.02), is not
                // applied.
                if( l_correctionAmount > decimal.Zero )
                    l_depreciationAmount += l_correctionAmount;
            }

            l_depreciationAmount = CalculateRoundProratizedDepreciationAmount( l_depreciationAmount , _depreciationYearIndex );

            l_depreciationAmount = GetLimitedDepreciationAmount( _restAmount , l_depreciationAmount );

            return ( l_depreciationAmount );
        }

        private decimal CalculateDegressiveDepreciationAmount( decimal _restAmount , int _depreciationIndex )
        {
            // DepreciationRate holds a percentage, so 40 becomes 0.40; a null rate makes .Value
            // throw.
            decimal l_depreciationRate = this.DepreciationRate.Value / 100;
            decimal l_variableCoefficient = CalculateRoundProratizedDepreciationAmount( _restAmount * l_depreciationRate , _depreciationIndex );

            // Spreads the remainder evenly over the years left. Math.Max keeps the divisor at 1 or
            // more, so years past the duration take the whole remainder instead of dividing by
            // zero or a negative count.
            decimal l_fixedCorrectionCoefficient = decimal.One / (decimal) Math.Max( 1 , DepreciationDuration.Value - _depreciationIndex );
            decimal l_fixedCorrectionAmount = CalculateRoundProratizedDepreciationAmount( _restAmount * l_fixedCorrectionCoefficient , _depreciationIndex );

            // Takes the larger of the two. With 1000 at rate 40 over 5 years and a January
            // purchase, the years come to 400, 240, 144, then 108 twice, because 216 / 2 beats
            // 86.40.
            decimal l_depreciationAmount = (l_variableCoefficient < l_fixedCorrectionAmount ? l_fixedCorrectionAmount : l_variableCoefficient);
            
            l_depreciationAmount = GetLimitedDepreciationAmount( _restAmount , l_depreciationAmount );

            return ( l_depreciationAmount );
        }

        //
        //  Public
        //

        public List< AssetDepreciation > CalculateDepreciations()
        {
            List< AssetDepreciation > l_assetDepreciationList = new List< AssetDepreciation >();

            // NoDepreciation yields an empty list without reading the other settings.
            if( this.DepreciationMode == eAssetDepreciationMode.NoDepreciation )
                return ( l_assetDepreciationList );

            decimal l_restAmount = this.PurchaseAmount;
            // Throws InvalidOperationException when DepreciationBaseAmount is null, whatever the
            // mode.
            decimal l_privateRestAmount = this.PurchaseAmount - this.DepreciationBaseAmount.Value;

            decimal l_totalDepreciationAmountCorrectionCheck;
            l_totalDepreciationAmountCorrectionCheck = 0;

            int l_depreciationYearIndex = 0;

            // Only the main remainder controls the loop, and a PurchaseAmount of zero or less
            // gives an empty list. For 1000 straight-line over 3 years bought 1 July 2021, the
            // amounts are 168.04, 333.33, 333.33 and a capped 165.30, giving four entries for 2021
            // to 2024.
            while ( l_restAmount > decimal.Zero )
            {
                decimal l_depreciationAmount , l_privateDepreciationAmount;

                switch( this.DepreciationMode )
                {
                    case eAssetDepreciationMode.Straightline:

                        l_depreciationAmount = CalculateStraightlineDepreciationAmount( l_restAmount , this.PurchaseAmount , l_depreciationYearIndex );
                        // The private series uses the same year index, so it gets the same
                        // first-year proration and correction, but on its own base and remainder.
                        l_privateDepreciationAmount = CalculateStraightlineDepreciationAmount( l_privateRestAmount , this.PurchaseAmount - this.DepreciationBaseAmount.Value , l_depreciationYearIndex );

                        break;

                    case eAssetDepreciationMode.Degressive:

                        l_depreciationAmount = CalculateDegressiveDepreciationAmount( l_restAmount , l_depreciationYearIndex );
                        l_privateDepreciationAmount = CalculateDegressiveDepreciationAmount( l_privateRestAmount , l_depreciationYearIndex );

                        break;

                    default:
                        throw new InvalidEnumException< eAssetDepreciationMode >( DepreciationMode );
                }

                // Running total of the main amounts only, including the current year.
                l_totalDepreciationAmountCorrectionCheck += l_depreciationAmount;

                // CarryingAmount is the value before this year's depreciation, and
                // DepreciationYear is the purchase year plus the index.
                AssetDepreciation l_assetDepreciation =
                    new AssetDepreciation()
                    {
                        Id = Guid.NewGuid() ,
                        AssetId = this.Id ,
                        CarryingAmount = l_restAmount ,
                        DepreciationAmount = l_depreciationAmount ,
                        DepreciationYear = (short) ( this.PurchaseDate.Year + l_depreciationYearIndex ) ,
                        PrivateDepreciationAmount = l_privateDepreciationAmount ,
                        TotalDepreciationAmount = l_totalDepreciationAmountCorrectionCheck
                    };

                l_assetDepreciationList.Add( l_assetDepreciation );

                l_restAmount -= l_depreciationAmount;
                l_privateRestAmount -= l_privateDepreciationAmount;
                l_depreciationYearIndex++;
            }

            return ( l_assetDepreciationList );
        }
    }
}
