/*********************************************** 
 * 
 * DO NOT RENAME THIS NAMESPACE 
 * Since this generates a pseudo configuration file, it's namespace is important 
 * 
 ***********************************************/
namespace Lanvania.Common.Configuration.Sections
{
	using Lanvania.Common.Settings;
    using Lanvania.Common.Attributes;
    using Lanvania.Data.Runtime;

	/// <summary>
	/// The EngineDeployment is used during Server Activation.
	/// The majority of the properties are loaded when the server activation instance is created.
	/// The remaining properties are loaded when ActivateServer is called. 
	/// </summary>
	[IgnoreForSharedCodeValidation]
	[Setting]
	public class EngineDeployment : ILocalizeConfig
	{
		/// <summary>
		/// The default language for new clients and ServerActiviation (to use with the web page)
		/// </summary>
		[Description("Default language for Lanvania Learning.")]
		public Lanvania.Data.Runtime.WrittenLanguage DefaultLanguage;
		/// <summary>
		/// Is the server put into test mode.
		/// If true the server will bypass the license checking process and treat itself as a TestSiteDeployment
		/// </summary>
		[Description("Disables dongle checking.  Sets number of licenses to 1.")]
		public bool Testmode;

        /// <summary>
        /// The state of the engine
        /// </summary>
        [Description("The current state of the engine. If the engine is in Running, Not running, Initializing, Initializing Database or Starting state.")]
        public RunningState EngineRunningState;

        /// <summary>
        /// If the alternative licensing scheme is used that assigns one license per student when they first use the product instead of counting every student in a group.
        /// This value is fixed and cannot be changed through the setter.
        /// </summary>
        [Debug, Description("Assign student licenses on first use of the product instead of counting every student in a group.")]
        public bool AltLicenseCount { get { return _AltLicenseCount; } set { } }

        /// <summary>
        /// AltLicenseCount always returns this value. Its setter discards whatever it is given, so
        /// a configuration or serializer that assigns false has no effect.
        /// </summary>
        private readonly bool _AltLicenseCount = true;

		/// <summary>
		/// This has to be an explicit interface implementation. The public field is already named
		/// DefaultLanguage, and a class cannot also declare a property with that name. This exposes
		/// the field's current value through ILocalizeConfig, so code holding only the interface
		/// sees changes to the field.
		/// </summary>
		WrittenLanguage ILocalizeConfig.DefaultLanguage { get { return this.DefaultLanguage; } }

		/// <summary>
		/// Allow the site to turn off client updates; by default updates are served.
		/// </summary>
		[Description("Should the engine respond to out-of-date clients with a client update?")]
		public bool ServeClientUpdates = true;

		/// <summary>
		/// ESL or EFL site, so that word translations can be determined.
		/// </summary>
		[Description("A site is either ESL (English as a Second Language) or EFL (English as a Foreign Language). The default is ESL.")]
		public bool ESLSite = true;
		/// <summary>
		/// What role should a new account have.
		/// If Manager.Features.AllowCreateAccount is false this has no use.
		/// As such this should always be 'Disabled'
		/// </summary>
		[Description("What role should newly created accounts have ('Disabled' is highly recommended).  Has no effect if Manager.Features.AllowCreateAccount is false.")]
		public UserType DefaultRole = UserType.Disabled;
		/// <summary>
		/// When a media object is not found on the server we will search for it on the CDN.
		/// This is the URL to search for it at
		/// </summary>
		[Description("The URL to search for media when not available on the engine.")]
		public string CdnUrl = "http://media.mediahost.example/media";

		/// <summary>
		/// Student Login settings for new Clients.
		/// Clients like Unity can get this Configuration setting to check if student login has to be turned on.
		/// </summary>
		[Description("Student Login settings for new Clients. Clients like Unity can get this Configuration setting to check if student login has to be turned on.")]
		public bool SiteStudentLogin = true;
	}
}
