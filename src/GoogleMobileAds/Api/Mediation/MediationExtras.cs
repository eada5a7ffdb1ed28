using System.Collections.Generic;


namespace GoogleMobileAds.Api.Mediation
{
    /// <summary>
    /// Mediation extras.  This class enables mediation adapters to receive more parameters.
    /// </summary>
    public abstract class MediationExtras
    {

		/// <summary>
		/// The Android class name of the extras builder used to build the extras bundle to be passed to the ad adapter.
		/// </summary>
		public abstract string AndroidMediationExtraBuilderClassName { get; }

		/// <summary>
		/// The iOS class name of the extras builder used to build the extras bundle to be passed to the adapter.
		/// </summary>
		public abstract string IOSMediationExtraBuilderClassName { get; }


		/// <summary>
		/// Gets or sets Extras. The Extras map must contain one or more custom extras,
		/// mapping from string keys to string values
		/// </summary>
		public Dictionary<string, string> Extras {get; protected set;}

        /// <summary>
        /// Initializes an empty Extras map.
        /// </summary>
        public MediationExtras()
        {
            // Starts empty so subclasses and callers can add entries without a null check; the
            // setter is protected, so only a subclass can replace the whole map.
            this.Extras = new Dictionary<string, string>();
        }
    }

}
