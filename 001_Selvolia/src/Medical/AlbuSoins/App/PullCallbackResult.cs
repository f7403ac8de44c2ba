namespace Selvolia.Medical.AlbuSoins.App
{
    using Selvolia.Medical.AlbuSoinsV2.Objects;
    using System;

    /// <summary>Represents the result of a pull.</summary>
    public class PullCallbackResult : Selvolia.Mobile.Common.Core.PullCallbackResult<PullCallbackResult>
    {
        /// <summary>Gets the success object.</summary>
        /// <returns>The instance.</returns>
        public override PullCallbackResult Success() =>
            new PullCallbackResult()
            {
                Sequence = new EntityResult<Sequence>(),
                SequenceAssociation = new EntityResult<SequenceAssociation>(),
                CabinetPatient = new EntityResult<CabinetPatient>(),
                Patient = new EntityResult<Patient>()
            };

        /// <summary>Gets the error object.</summary>
        /// <param name="ex">The exception.</param>
        /// <returns>The instance.</returns>
        public override PullCallbackResult Error(Exception ex) =>
            new PullCallbackResult() { ErrorMessage = ex.ToString() };

        /// <summary>Gets a value indicating whether the pull has an update.</summary>
        public override bool HasUpdate =>
            Sequence?.HasUpdate == true ||
            SequenceAssociation?.HasUpdate == true ||
            CabinetPatient?.HasUpdate == true ||
            Patient?.HasUpdate == true;

        /// <summary>Gets or sets the sequence pull.</summary>
        public Result<Sequence> Sequence { get; set; }

        /// <summary>Gets or sets the sequence association pull.</summary>
        public Result<SequenceAssociation> SequenceAssociation { get; set; }

        /// <summary>Gets or sets the cabinet-patient pull.</summary>
        public Result<CabinetPatient> CabinetPatient { get; set; }

        /// <summary>Gets or sets the patient pull.</summary>
        public Result<Patient> Patient { get; set; }
    }
}
