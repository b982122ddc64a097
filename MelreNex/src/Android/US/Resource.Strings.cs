#pragma warning disable 1591

namespace MelreNex.Android.US
{
	public partial class Resource
	{
		
		public partial class String
		{
			// aapt resource value: 0x7f0a026e
			public const int Accept = 2131296878;

			// aapt resource value: 0x7f0a0143
			public const int AcceptTerms = 2131296579;

			// aapt resource value: 0x7f0a00e4
			public const int ActionMenuBackText = 2131296484;

			// aapt resource value: 0x7f0a0221
			public const int AddBillOfLadingMessageText = 2131296801;

			// aapt resource value: 0x7f0a021e
			public const int AddBillOfLadingText = 2131296798;

			// aapt resource value: 0x7f0a0220
			public const int AddCoDriverMessageText = 2131296800;

			// aapt resource value: 0x7f0a021d
			public const int AddCoDriverText = 2131296797;

			// aapt resource value: 0x7f0a0218
			public const int AddInfoText = 2131296792;

			// aapt resource value: 0x7f0a021f
			public const int AddTrailerMessageText = 2131296799;

			// aapt resource value: 0x7f0a021c
			public const int AddTrailerText = 2131296796;

			// aapt resource value: 0x7f0a009e
			public const int Address1HintText = 2131296414;

			// aapt resource value: 0x7f0a009d
			public const int Address1Text = 2131296413;

			// aapt resource value: 0x7f0a00a0
			public const int Address2HintText = 2131296416;

			// aapt resource value: 0x7f0a009f
			public const int Address2Text = 2131296415;

			// aapt resource value: 0x7f0a00b1
			public const int AddressDetailsText = 2131296433;

			// aapt resource value: 0x7f0a027c
			public const int AgreePrefix = 2131296892;

			// aapt resource value: 0x7f0a00a8
			public const int AgreeTermsText = 2131296424;

			// aapt resource value: 0x7f0a00aa
			public const int AgreeText = 2131296426;

			// aapt resource value: 0x7f0a00be
			public const int AllFieldsRequiredMessage = 2131296446;

			// aapt resource value: 0x7f0a00cf
			public const int AppLockdownText = 2131296463;

			// aapt resource value: 0x7f0a00ce
			public const int AppLockdownTitle = 2131296462;

			// aapt resource value: 0x7f0a0293
			public const int AppSubtitle = 2131296915;

			// aapt resource value: 0x7f0a0081
			public const int ApplicationName = 2131296385;

			// aapt resource value: 0x7f0a01e7
			public const int ApprovalNumberText = 2131296743;

			// aapt resource value: 0x7f0a00f5
			public const int AssociatedToText = 2131296501;

			// aapt resource value: 0x7f0a00e1
			public const int AssociationCompleteText = 2131296481;

			// aapt resource value: 0x7f0a00cd
			public const int AssociationProgressDialogText = 2131296461;

			// aapt resource value: 0x7f0a00cc
			public const int AssociationProgressDialogTitle = 2131296460;

			// aapt resource value: 0x7f0a00e2
			public const int AssociationSuccessText = 2131296482;

			// aapt resource value: 0x7f0a00c3
			public const int AuthenticationCodeHint = 2131296451;

			// aapt resource value: 0x7f0a00c8
			public const int AuthenticationFailedText = 2131296456;

			// aapt resource value: 0x7f0a00c9
			public const int AuthenticationFailedTitle = 2131296457;

			// aapt resource value: 0x7f0a0292
			public const int AuthorizeDevice = 2131296914;

			// aapt resource value: 0x7f0a0178
			public const int BackdateStartWorkMessageText = 2131296632;

			// aapt resource value: 0x7f0a027e
			public const int BecomeCustomer = 2131296894;

			// aapt resource value: 0x7f0a021b
			public const int BillOfLadingText = 2131296795;

			// aapt resource value: 0x7f0a0170
			public const int BreakEnoughForNewDayMessageText = 2131296624;

			// aapt resource value: 0x7f0a0206
			public const int BreakEnoughForNewDayMessageText_US = 2131296774;

			// aapt resource value: 0x7f0a0171
			public const int BreakEnoughForNewPeriodMessageText = 2131296625;

			// aapt resource value: 0x7f0a0205
			public const int BreakEnoughForNewPeriodMessageText_US = 2131296773;

			// aapt resource value: 0x7f0a0172
			public const int BreakPassedContinuousRestTimeMessageText = 2131296626;

			// aapt resource value: 0x7f0a0207
			public const int BreakPassedContinuousRestTimeMessageText_US = 2131296775;

			// aapt resource value: 0x7f0a015b
			public const int BreakRequiredMessageFormattedText = 2131296603;

			// aapt resource value: 0x7f0a0159
			public const int BreakRequiredMessageText = 2131296601;

			// aapt resource value: 0x7f0a0201
			public const int BreakRequiredMessageText_US = 2131296769;

			// aapt resource value: 0x7f0a0158
			public const int BreakRequiredNoteMessageText = 2131296600;

			// aapt resource value: 0x7f0a01f5
			public const int BreakRequiredNoteMessageText_US = 2131296757;

			// aapt resource value: 0x7f0a00f1
			public const int BuildInformationText = 2131296497;

			// aapt resource value: 0x7f0a025e
			public const int CellNumberMandatory = 2131296862;

			// aapt resource value: 0x7f0a02b2
			public const int Certify = 2131296946;

			// aapt resource value: 0x7f0a0103
			public const int ChangeVehicleMenuText = 2131296515;

			// aapt resource value: 0x7f0a0137
			public const int ChangeVehicleMessageText = 2131296567;

			// aapt resource value: 0x7f0a01bb
			public const int ChangeVehicleText = 2131296699;

			// aapt resource value: 0x7f0a01da
			public const int ChecklistAllNaMessageText = 2131296730;

			// aapt resource value: 0x7f0a01db
			public const int ChecklistNotSignedErrorMessage = 2131296731;

			// aapt resource value: 0x7f0a01dc
			public const int ChecklistSafetyNotDeclaredErrorMessage = 2131296732;

			// aapt resource value: 0x7f0a00c5
			public const int ChooseCountryText = 2131296453;

			// aapt resource value: 0x7f0a00a2
			public const int CityHintText = 2131296418;

			// aapt resource value: 0x7f0a00a1
			public const int CityText = 2131296417;

			// aapt resource value: 0x7f0a00dc
			public const int ClearMessageButtonText = 2131296476;

			// aapt resource value: 0x7f0a00d3
			public const int CloseText = 2131296467;

			// aapt resource value: 0x7f0a021a
			public const int CoDriverText = 2131296794;

			// aapt resource value: 0x7f0a0105
			public const int CodeToUpgradeMenuText = 2131296517;

			// aapt resource value: 0x7f0a01de
			public const int CompletedInspectionText = 2131296734;

			// aapt resource value: 0x7f0a011d
			public const int ConfirmDataText = 2131296541;

			// aapt resource value: 0x7f0a019a
			public const int ConfirmFinishWorkMessageText = 2131296666;

			// aapt resource value: 0x7f0a00ae
			public const int ConfirmPasswordHintText = 2131296430;

			// aapt resource value: 0x7f0a00ad
			public const int ConfirmPasswordText = 2131296429;

			// aapt resource value: 0x7f0a011c
			public const int ConfirmText = 2131296540;

			// aapt resource value: 0x7f0a0117
			public const int ConnectedObuText = 2131296535;

			// aapt resource value: 0x7f0a00b0
			public const int ContactDetailsText = 2131296432;

			// aapt resource value: 0x7f0a0118
			public const int ContinueLoginText = 2131296536;

			// aapt resource value: 0x7f0a011b
			public const int ContinueText = 2131296539;

			// aapt resource value: 0x7f0a00a7
			public const int CountryText = 2131296423;

			// aapt resource value: 0x7f0a0197
			public const int CurrentOdoText = 2131296663;

			// aapt resource value: 0x7f0a012a
			public const int CurrentVehicleOdoText = 2131296554;

			// aapt resource value: 0x7f0a010e
			public const int CurrentVehicleText = 2131296526;

			// aapt resource value: 0x7f0a014d
			public const int CurrentWorkDayMessageText = 2131296589;

			// aapt resource value: 0x7f0a01fd
			public const int CurrentWorkDayMessageText_US = 2131296765;

			// aapt resource value: 0x7f0a0128
			public const int DateFirstEntryText = 2131296552;

			// aapt resource value: 0x7f0a010a
			public const int DateFormatSort = 2131296522;

			// aapt resource value: 0x7f0a02b7
			public const int DateTimeStartWorkFormat = 2131296951;

			// aapt resource value: 0x7f0a013c
			public const int DeleteNotesLabel = 2131296572;

			// aapt resource value: 0x7f0a0294
			public const int DemoAppSubtitle = 2131296916;

			// aapt resource value: 0x7f0a027f
			public const int DemoDataWillBeCleared = 2131296895;

			// aapt resource value: 0x7f0a0267
			public const int DemoDriverAcceptTermsAndConditionsDialogMessage = 2131296871;

			// aapt resource value: 0x7f0a0266
			public const int DemoDriverAcceptTermsAndConditionsDialogTitle = 2131296870;

			// aapt resource value: 0x7f0a0259
			public const int DemoDriverNavigationBarSubtitle = 2131296857;

			// aapt resource value: 0x7f0a0255
			public const int DemoDriverSignUpTitle = 2131296853;

			// aapt resource value: 0x7f0a0258
			public const int DemoDriverTermsAndConditionsTitle = 2131296856;

			// aapt resource value: 0x7f0a0142
			public const int DemoOffText = 2131296578;

			// aapt resource value: 0x7f0a0141
			public const int DemoOnText = 2131296577;

			// aapt resource value: 0x7f0a00f4
			public const int DeviceFriendlyNameText = 2131296500;

			// aapt resource value: 0x7f0a00ef
			public const int DeviceIDText = 2131296495;

			// aapt resource value: 0x7f0a00ee
			public const int DeviceInfoMenuText = 2131296494;

			// aapt resource value: 0x7f0a00f8
			public const int DeviceRequiresOnlineText = 2131296504;

			// aapt resource value: 0x7f0a0279
			public const int DisabledDemoFeatureDialogMessage = 2131296889;

			// aapt resource value: 0x7f0a0278
			public const int DisabledDemoFeatureDialogTitle = 2131296888;

			// aapt resource value: 0x7f0a0180
			public const int DistanceText = 2131296640;

			// aapt resource value: 0x7f0a0226
			public const int DriveCode = 2131296806;

			// aapt resource value: 0x7f0a0086
			public const int DriveSafeUrl = 2131296390;

			// aapt resource value: 0x7f0a00fd
			public const int DriverActionCentreMenuText = 2131296509;

			// aapt resource value: 0x7f0a0253
			public const int DriverSignUpOptionsEnterAuthorizationCodeButton = 2131296851;

			// aapt resource value: 0x7f0a0252
			public const int DriverSignUpOptionsMessage = 2131296850;

			// aapt resource value: 0x7f0a0254
			public const int DriverSignUpOptionsTryFreeDemoButton = 2131296852;

			// aapt resource value: 0x7f0a0251
			public const int DriverSignUpOptionsWelcome = 2131296849;

			// aapt resource value: 0x7f0a0295
			public const int DrivingIncurs = 2131296917;

			// aapt resource value: 0x7f0a0296
			public const int DrivingIncursViolation = 2131296918;

			// aapt resource value: 0x7f0a02a2
			public const int DrivingLeft = 2131296930;

			// aapt resource value: 0x7f0a02a8
			public const int DrivingLimit = 2131296936;

			// aapt resource value: 0x7f0a02a7
			public const int DrivingLimitReset = 2131296935;

			// aapt resource value: 0x7f0a022b
			public const int DrivingLimitViolationText = 2131296811;

			// aapt resource value: 0x7f0a0168
			public const int DrivingText = 2131296616;

			// aapt resource value: 0x7f0a022c
			public const int DutyLimitViolationText = 2131296812;

			// aapt resource value: 0x7f0a0299
			public const int DutyPeriod = 2131296921;

			// aapt resource value: 0x7f0a0298
			public const int DutyPeriodRemaining = 2131296920;

			// aapt resource value: 0x7f0a022d
			public const int DutyPeriodViolationText = 2131296813;

			// aapt resource value: 0x7f0a00c1
			public const int DutyStatusChangeDeviceOfflineMessage = 2131296449;

			// aapt resource value: 0x7f0a013e
			public const int EditNotesTitle = 2131296574;

			// aapt resource value: 0x7f0a01ed
			public const int EditRemarksTitle = 2131296749;

			// aapt resource value: 0x7f0a02ad
			public const int EightDayRollingView = 2131296941;

			// aapt resource value: 0x7f0a025c
			public const int Email = 2131296860;

			// aapt resource value: 0x7f0a01a2
			public const int EmailHintText = 2131296674;

			// aapt resource value: 0x7f0a025d
			public const int EmailMandatory = 2131296861;

			// aapt resource value: 0x7f0a01b4
			public const int EmailRequiredMessageText = 2131296692;

			// aapt resource value: 0x7f0a01a1
			public const int EmailText = 2131296673;

			// aapt resource value: 0x7f0a0098
			public const int EmailUserNameText = 2131296408;

			// aapt resource value: 0x7f0a018c
			public const int EndDateText = 2131296652;

			// aapt resource value: 0x7f0a018f
			public const int EndDateTimeText = 2131296655;

			// aapt resource value: 0x7f0a029d
			public const int EndDriving = 2131296925;

			// aapt resource value: 0x7f0a0192
			public const int EndTimeEarlyMessageText = 2131296658;

			// aapt resource value: 0x7f0a018d
			public const int EndTimeText = 2131296653;

			// aapt resource value: 0x7f0a026c
			public const int EnterCodeToUpgrade = 2131296876;

			// aapt resource value: 0x7f0a00dd
			public const int EnterMessageTextHint = 2131296477;

			// aapt resource value: 0x7f0a0181
			public const int EnterOdoMessageText = 2131296641;

			// aapt resource value: 0x7f0a012f
			public const int EnterOdoText = 2131296559;

			// aapt resource value: 0x7f0a012c
			public const int EnterRegoText = 2131296556;

			// aapt resource value: 0x7f0a012d
			public const int EnterRegoTextUS = 2131296557;

			// aapt resource value: 0x7f0a024b
			public const int EnterSecurityPIN = 2131296843;

			// aapt resource value: 0x7f0a0130
			public const int EnterTrailerText = 2131296560;

			// aapt resource value: 0x7f0a010c
			public const int GarrotoHomeTitle = 2131296524;

			// aapt resource value: 0x7f0a017e
			public const int ErrorMissingPdfFile = 2131296638;

			// aapt resource value: 0x7f0a0120
			public const int ErrorSyncServiceMsg = 2131296544;

			// aapt resource value: 0x7f0a017d
			public const int ErrorWhileTakingSnapshot = 2131296637;

			// aapt resource value: 0x7f0a0212
			public const int ExceededDrivingTimeNoteMessageText = 2131296786;

			// aapt resource value: 0x7f0a00f3
			public const int ExceededMessageLimitText = 2131296499;

			// aapt resource value: 0x7f0a0211
			public const int ExceededOnDutyTimeNoteMessageText = 2131296785;

			// aapt resource value: 0x7f0a0210
			public const int ExceededStandardTimeNoteMessageText = 2131296784;

			// aapt resource value: 0x7f0a0213
			public const int ExceededWeekDutyTimeNoteMessageText = 2131296787;

			// aapt resource value: 0x7f0a00cb
			public const int ExitAppDialogText = 2131296459;

			// aapt resource value: 0x7f0a02b6
			public const int FailedSyncMessage = 2131296950;

			// aapt resource value: 0x7f0a02b5
			public const int FailedSyncTitle = 2131296949;

			// aapt resource value: 0x7f0a01d5
			public const int FailedText = 2131296725;

			// aapt resource value: 0x7f0a024f
			public const int Feedback = 2131296847;

			// aapt resource value: 0x7f0a0250
			public const int FeedbackEmptyMessage = 2131296848;

			// aapt resource value: 0x7f0a0107
			public const int FeedbackMenuText = 2131296519;

			// aapt resource value: 0x7f0a024e
			public const int FeedbackOfflineMessage = 2131296846;

			// aapt resource value: 0x7f0a0126
			public const int FinishWorkMessageText = 2131296550;

			// aapt resource value: 0x7f0a0202
			public const int FinishWorkMessageText_US = 2131296770;

			// aapt resource value: 0x7f0a0190
			public const int FinishWorkNotesText = 2131296656;

			// aapt resource value: 0x7f0a0229
			public const int FinishWorkSummaryNoViolationText = 2131296809;

			// aapt resource value: 0x7f0a0191
			public const int FinishWorkSummaryText = 2131296657;

			// aapt resource value: 0x7f0a011e
			public const int FinishWorkText = 2131296542;

			// aapt resource value: 0x7f0a0187
			public const int FinishWorkTodayText = 2131296647;

			// aapt resource value: 0x7f0a009a
			public const int FirstNameHintText = 2131296410;

			// aapt resource value: 0x7f0a025a
			public const int FirstNameMandatory = 2131296858;

			// aapt resource value: 0x7f0a0099
			public const int FirstNameText = 2131296409;

			// aapt resource value: 0x7f0a00bc
			public const int ForceLogoutShortText = 2131296444;

			// aapt resource value: 0x7f0a00bd
			public const int ForceLogoutText = 2131296445;

			// aapt resource value: 0x7f0a0153
			public const int FutureDateNotAllowedMessageText = 2131296595;

			// aapt resource value: 0x7f0a019e
			public const int GeneratingSnaphotProgressMessage = 2131296670;

			// aapt resource value: 0x7f0a019c
			public const int GenericLoadingText = 2131296668;

			// aapt resource value: 0x7f0a0231
			public const int GmsUpdateRequiredDialogButtonCancel = 2131296817;

			// aapt resource value: 0x7f0a0232
			public const int GmsUpdateRequiredDialogButtonDoNotRemind = 2131296818;

			// aapt resource value: 0x7f0a0230
			public const int GmsUpdateRequiredDialogButtonOk = 2131296816;

			// aapt resource value: 0x7f0a022f
			public const int GmsUpdateRequiredDialogMessage = 2131296815;

			// aapt resource value: 0x7f0a022e
			public const int GmsUpdateRequiredDialogTitle = 2131296814;

			// aapt resource value: 0x7f0a015c
			public const int GpsNotAvailableMessageText = 2131296604;

			// aapt resource value: 0x7f0a015d
			public const int GpsTurnedOffMessageText = 2131296605;

			// aapt resource value: 0x7f0a0283
			public const int HOSBaselineCardTitle = 2131296899;

			// aapt resource value: 0x7f0a028a
			public const int HOSDepotPullFailedConfirmRulesDialogDescription = 2131296906;

			// aapt resource value: 0x7f0a0289
			public const int HOSDepotPullFailedConfirmRulesDialogTitle = 2131296905;

			// aapt resource value: 0x7f0a0285
			public const int HOSDutyPeriodCardTitle = 2131296901;

			// aapt resource value: 0x7f0a0284
			public const int HOSExemptionCardTitle = 2131296900;

			// aapt resource value: 0x7f0a0281
			public const int HOSFailedRulesetDownloadDescription = 2131296897;

			// aapt resource value: 0x7f0a0280
			public const int HOSFailedRulesetDownloadTitle = 2131296896;

			// aapt resource value: 0x7f0a0288
			public const int HOSNoRuleSelectedDialogDescription = 2131296904;

			// aapt resource value: 0x7f0a0287
			public const int HOSNoRuleSelectedDialogTitle = 2131296903;

			// aapt resource value: 0x7f0a0286
			public const int HOSNothingSelected = 2131296902;

			// aapt resource value: 0x7f0a0282
			public const int HOSRollingLimit = 2131296898;

			// aapt resource value: 0x7f0a0101
			public const int HOSRulesMenuText = 2131296513;

			// aapt resource value: 0x7f0a028b
			public const int HOSSelectNewBaseline = 2131296907;

			// aapt resource value: 0x7f0a028d
			public const int HOSSelectNewDutyPeriod = 2131296909;

			// aapt resource value: 0x7f0a028c
			public const int HOSSelectNewExemption = 2131296908;

			// aapt resource value: 0x7f0a0109
			public const int HelpMenuText = 2131296521;

			// aapt resource value: 0x7f0a013b
			public const int HideTextUnderline = 2131296571;

			// aapt resource value: 0x7f0a0102
			public const int HomeScreenMenuText = 2131296514;

			// aapt resource value: 0x7f0a0124
			public const int IncorrectTimeMessageText = 2131296548;

			// aapt resource value: 0x7f0a0270
			public const int IndicatesRequiredField = 2131296880;

			// aapt resource value: 0x7f0a01e2
			public const int InspectionDriverDeclaration = 2131296738;

			// aapt resource value: 0x7f0a00fb
			public const int InspectionMenuText = 2131296507;

			// aapt resource value: 0x7f0a01e1
			public const int InspectionNotSafeToDrive = 2131296737;

			// aapt resource value: 0x7f0a01e0
			public const int InspectionSafeToDrive = 2131296736;

			// aapt resource value: 0x7f0a01e3
			public const int InspectionSafetyDeclarationAllPassed = 2131296739;

			// aapt resource value: 0x7f0a01e5
			public const int InspectionSafetyDeclarationMarkedNotSafe = 2131296741;

			// aapt resource value: 0x7f0a01e4
			public const int InspectionSafetyDeclarationMarkedSafe = 2131296740;

			// aapt resource value: 0x7f0a01df
			public const int InspectionSignAndSubmitText = 2131296735;

			// aapt resource value: 0x7f0a01e6
			public const int InspectionVehicleCondition = 2131296742;

			// aapt resource value: 0x7f0a017c
			public const int InsufficientContinuousRestNoteMessageText = 2131296636;

			// aapt resource value: 0x7f0a0195
			public const int InsufficientViolationMessageText = 2131296661;

			// aapt resource value: 0x7f0a011f
			public const int InternetRequiredMessageText = 2131296543;

			// aapt resource value: 0x7f0a024d
			public const int InvalidDriverName = 2131296845;

			// aapt resource value: 0x7f0a00c0
			public const int InvalidPasswordConfirmMessage = 2131296448;

			// aapt resource value: 0x7f0a024c
			public const int InvalidSecurityPIN = 2131296844;

			// aapt resource value: 0x7f0a00d7
			public const int LandingElogsButtonText = 2131296471;

			// aapt resource value: 0x7f0a00d6
			public const int LandingMessagingButtonText = 2131296470;

			// aapt resource value: 0x7f0a027b
			public const int LandingPageDemoDriverTitle = 2131296891;

			// aapt resource value: 0x7f0a01d4
			public const int LastInspectionText = 2131296724;

			// aapt resource value: 0x7f0a009c
			public const int LastNameHintText = 2131296412;

			// aapt resource value: 0x7f0a025b
			public const int LastNameMandatory = 2131296859;

			// aapt resource value: 0x7f0a009b
			public const int LastNameText = 2131296411;

			// aapt resource value: 0x7f0a0095
			public const int LicenceHintText = 2131296405;

			// aapt resource value: 0x7f0a0094
			public const int LicenceText = 2131296404;

			// aapt resource value: 0x7f0a008f
			public const int LinkCasualAccountText = 2131296399;

			// aapt resource value: 0x7f0a0123
			public const int LocationEnterHintText = 2131296547;

			// aapt resource value: 0x7f0a0122
			public const int LocationHintText = 2131296546;

			// aapt resource value: 0x7f0a0121
			public const int LocationText = 2131296545;

			// aapt resource value: 0x7f0a00fa
			public const int LogbookButton = 2131296506;

			// aapt resource value: 0x7f0a0084
			public const int LogbookHelpUrl = 2131296388;

			// aapt resource value: 0x7f0a01ba
			public const int LogbookInvalidTimeCloseButtonText = 2131296698;

			// aapt resource value: 0x7f0a0199
			public const int LogbookMainScreenLoadingText = 2131296665;

			// aapt resource value: 0x7f0a00f9
			public const int LogbookMenuText = 2131296505;

			// aapt resource value: 0x7f0a019b
			public const int LogbookProgressDialogTitle = 2131296667;

			// aapt resource value: 0x7f0a01bc
			public const int LogbookRulesDescriptionText = 2131296700;

			// aapt resource value: 0x7f0a01be
			public const int LogbookRulesDisclaimerText = 2131296702;

			// aapt resource value: 0x7f0a010d
			public const int LogbookRulesTitle = 2131296525;

			// aapt resource value: 0x7f0a01bd
			public const int LogbookSettingsDescriptionText = 2131296701;

			// aapt resource value: 0x7f0a00b2
			public const int LoginDetailsText = 2131296434;

			// aapt resource value: 0x7f0a00b4
			public const int LoginErrorContinueLoginMessage = 2131296436;

			// aapt resource value: 0x7f0a00bb
			public const int LoginErrorDeviceFriendlyNameMessage = 2131296443;

			// aapt resource value: 0x7f0a00b8
			public const int LoginErrorEntryLocationReasonMessage = 2131296440;

			// aapt resource value: 0x7f0a00b9
			public const int LoginErrorEntryTimeReasonMessage = 2131296441;

			// aapt resource value: 0x7f0a00ba
			public const int LoginErrorEntryTypeMessage = 2131296442;

			// aapt resource value: 0x7f0a00b5
			public const int LoginErrorMessage = 2131296437;

			// aapt resource value: 0x7f0a00b7
			public const int LoginErrorReasonsSeparator = 2131296439;

			// aapt resource value: 0x7f0a00b3
			public const int LoginErrorTitle = 2131296435;

			// aapt resource value: 0x7f0a00b6
			public const int LoginErrorWithReasonMessage = 2131296438;

			// aapt resource value: 0x7f0a0119
			public const int LoginText = 2131296537;

			// aapt resource value: 0x7f0a0108
			public const int LogoutMenuText = 2131296520;

			// aapt resource value: 0x7f0a0198
			public const int LogoutMessageText = 2131296664;

			// aapt resource value: 0x7f0a011a
			public const int LogoutText = 2131296538;

			// aapt resource value: 0x7f0a01bf
			public const int ManageLogbookRulesDescriptionText = 2131296703;

			// aapt resource value: 0x7f0a0233
			public const int ManualEditAddEntry = 2131296819;

			// aapt resource value: 0x7f0a0234
			public const int ManualEditChangeLog = 2131296820;

			// aapt resource value: 0x7f0a0238
			public const int ManualEditChangesSaved = 2131296824;

			// aapt resource value: 0x7f0a023d
			public const int ManualEditIgnoreEditsIgnore = 2131296829;

			// aapt resource value: 0x7f0a023c
			public const int ManualEditIgnoreEditsKeepEditing = 2131296828;

			// aapt resource value: 0x7f0a023b
			public const int ManualEditIgnoreEditsMessage = 2131296827;

			// aapt resource value: 0x7f0a023a
			public const int ManualEditIgnoreEditsTitle = 2131296826;

			// aapt resource value: 0x7f0a0235
			public const int ManualEditRemoveEntry = 2131296821;

			// aapt resource value: 0x7f0a0240
			public const int ManualEditRemoveEntryCancel = 2131296832;

			// aapt resource value: 0x7f0a023f
			public const int ManualEditRemoveEntryMessage = 2131296831;

			// aapt resource value: 0x7f0a0241
			public const int ManualEditRemoveEntryRemove = 2131296833;

			// aapt resource value: 0x7f0a023e
			public const int ManualEditRemoveEntryTitle = 2131296830;

			// aapt resource value: 0x7f0a0236
			public const int ManualEditSaveChanges = 2131296822;

			// aapt resource value: 0x7f0a0237
			public const int ManualEditSavingChanges = 2131296823;

			// aapt resource value: 0x7f0a0239
			public const int ManualEditSavingChangesError = 2131296825;

			// aapt resource value: 0x7f0a01b9
			public const int ManualEntriesConfirmText = 2131296697;

			// aapt resource value: 0x7f0a01c0
			public const int ManualEntryDescriptionRequired = 2131296704;

			// aapt resource value: 0x7f0a01c1
			public const int ManualEntryDurationRequired = 2131296705;

			// aapt resource value: 0x7f0a01cb
			public const int ManualEntryEarliestDateMainInfoMessage = 2131296715;

			// aapt resource value: 0x7f0a01ca
			public const int ManualEntryEarliestDateMessage = 2131296714;

			// aapt resource value: 0x7f0a01c7
			public const int ManualEntryMaxWorkAllowedMessage = 2131296711;

			// aapt resource value: 0x7f0a01c2
			public const int ManualEntryMustBeAfterEarliestAllowed = 2131296706;

			// aapt resource value: 0x7f0a01c3
			public const int ManualEntryMustBeBeforeCurrentTime = 2131296707;

			// aapt resource value: 0x7f0a01c8
			public const int ManualEntryOlderRecordRemovedMessage = 2131296712;

			// aapt resource value: 0x7f0a01c4
			public const int ManualEntryWillProduceInvalidRestBreak = 2131296708;

			// aapt resource value: 0x7f0a01c5
			public const int ManualEntryWillProduceMultipleWorkPeriods = 2131296709;

			// aapt resource value: 0x7f0a01c6
			public const int ManualEntryWillProduceMultipleWorkPeriodsForLastEntry = 2131296710;

			// aapt resource value: 0x7f0a01c9
			public const int ManualEntryWorkDayMessage = 2131296713;

			// aapt resource value: 0x7f0a0160
			public const int ManualFinishRestMessageText = 2131296608;

			// aapt resource value: 0x7f0a020b
			public const int ManualFinishRestMessageText_US = 2131296779;

			// aapt resource value: 0x7f0a015f
			public const int ManualStartRestMessageText = 2131296607;

			// aapt resource value: 0x7f0a020a
			public const int ManualStartRestMessageText_US = 2131296778;

			// aapt resource value: 0x7f0a00eb
			public const int MessageBroadcastFromAliasText = 2131296491;

			// aapt resource value: 0x7f0a00e3
			public const int MessageEmptyAlertText = 2131296483;

			// aapt resource value: 0x7f0a00ea
			public const int MessageFromAliasText = 2131296490;

			// aapt resource value: 0x7f0a00e0
			public const int MessageNotSentText = 2131296480;

			// aapt resource value: 0x7f0a00de
			public const int MessageSendingText = 2131296478;

			// aapt resource value: 0x7f0a00df
			public const int MessageSentText = 2131296479;

			// aapt resource value: 0x7f0a00ec
			public const int MessageToAliasText = 2131296492;

			// aapt resource value: 0x7f0a0085
			public const int MessagingHelpUrl = 2131296389;

			// aapt resource value: 0x7f0a00fc
			public const int MessagingMenuText = 2131296508;

			// aapt resource value: 0x7f0a02b1
			public const int MilesDriven = 2131296945;

			// aapt resource value: 0x7f0a0175
			public const int MinimumRestDurationNotMetSystemNote = 2131296629;

			// aapt resource value: 0x7f0a015e
			public const int ModifiedEndTimeDueToManualRestMessageText = 2131296606;

			// aapt resource value: 0x7f0a0209
			public const int ModifiedEndTimeDueToManualRestMessageText_US = 2131296777;

			// aapt resource value: 0x7f0a0161
			public const int ModifiedStartTimeDueToManualRestMessageText = 2131296609;

			// aapt resource value: 0x7f0a020c
			public const int ModifiedStartTimeDueToManualRestMessageText_US = 2131296780;

			// aapt resource value: 0x7f0a0163
			public const int ModifyEndTimeManualRestAdviseMessageText = 2131296611;

			// aapt resource value: 0x7f0a020e
			public const int ModifyEndTimeManualRestAdviseMessageText_US = 2131296782;

			// aapt resource value: 0x7f0a0162
			public const int ModifyStartTimeManualRestAdviseMessageText = 2131296610;

			// aapt resource value: 0x7f0a020d
			public const int ModifyStartTimeManualRestAdviseMessageText_US = 2131296781;

			// aapt resource value: 0x7f0a0217
			public const int MoreText = 2131296791;

			// aapt resource value: 0x7f0a01b2
			public const int NameRequiredMessageText = 2131296690;

			// aapt resource value: 0x7f0a0090
			public const int NewCasualAccountText = 2131296400;

			// aapt resource value: 0x7f0a00d8
			public const int NewFreeMessageButtonText = 2131296472;

			// aapt resource value: 0x7f0a01dd
			public const int NewInspectionText = 2131296733;

			// aapt resource value: 0x7f0a02a0
			public const int NewPeriod = 2131296928;

			// aapt resource value: 0x7f0a012b
			public const int NewVehicleOdoText = 2131296555;

			// aapt resource value: 0x7f0a0112
			public const int NewVehicleRegoEmptyMessageText = 2131296530;

			// aapt resource value: 0x7f0a0113
			public const int NewVehicleRegoEmptyMessageTextUs = 2131296531;

			// aapt resource value: 0x7f0a010f
			public const int NewVehicleText = 2131296527;

			// aapt resource value: 0x7f0a014a
			public const int NewWorkDayManualEntriesNoteMessageText = 2131296586;

			// aapt resource value: 0x7f0a01fc
			public const int NewWorkDayManualEntriesNoteMessageText_US = 2131296764;

			// aapt resource value: 0x7f0a014c
			public const int NewWorkDayMessageText = 2131296588;

			// aapt resource value: 0x7f0a01fa
			public const int NewWorkDayMessageText_US = 2131296762;

			// aapt resource value: 0x7f0a0149
			public const int NewWorkDayNoteMessageText = 2131296585;

			// aapt resource value: 0x7f0a01fb
			public const int NewWorkDayNoteMessageText_US = 2131296763;

			// aapt resource value: 0x7f0a0174
			public const int NewWorkDayWithViolationMessageText = 2131296628;

			// aapt resource value: 0x7f0a01f9
			public const int NewWorkDayWithViolationMessageText_US = 2131296761;

			// aapt resource value: 0x7f0a0227
			public const int NewWorkPeriodAfterMaxDaysMessageText = 2131296807;

			// aapt resource value: 0x7f0a0228
			public const int NewWorkPeriodAfterMaxDaysNoteMessageText = 2131296808;

			// aapt resource value: 0x7f0a014b
			public const int NewWorkPeriodMessageText = 2131296587;

			// aapt resource value: 0x7f0a01f7
			public const int NewWorkPeriodMessageText_US = 2131296759;

			// aapt resource value: 0x7f0a0148
			public const int NewWorkPeriodNoteMessageText = 2131296584;

			// aapt resource value: 0x7f0a01f6
			public const int NewWorkPeriodNoteMessageText_US = 2131296758;

			// aapt resource value: 0x7f0a0173
			public const int NewWorkPeriodWithViolationMessageText = 2131296627;

			// aapt resource value: 0x7f0a01f8
			public const int NewWorkPeriodWithViolationMessageText_US = 2131296760;

			// aapt resource value: 0x7f0a014f
			public const int NoActiveWorkPeriodMessageText = 2131296591;

			// aapt resource value: 0x7f0a01f0
			public const int NoActiveWorkPeriodMessageText_US = 2131296752;

			// aapt resource value: 0x7f0a0150
			public const int NoActiveWorkPeriodNoteMessageText = 2131296592;

			// aapt resource value: 0x7f0a00d9
			public const int NoMessagesText = 2131296473;

			// aapt resource value: 0x7f0a00da
			public const int NoQuickMessagesText = 2131296474;

			// aapt resource value: 0x7f0a00d1
			public const int NoText = 2131296465;

			// aapt resource value: 0x7f0a016a
			public const int NoVehicleText = 2131296618;

			// aapt resource value: 0x7f0a01d7
			public const int NotApplicableText = 2131296727;

			// aapt resource value: 0x7f0a0166
			public const int NotWorkingText = 2131296614;

			// aapt resource value: 0x7f0a013d
			public const int NotesHintText = 2131296573;

			// aapt resource value: 0x7f0a013a
			public const int NotesText = 2131296570;

			// aapt resource value: 0x7f0a0139
			public const int NotesTextUnderline = 2131296569;

			// aapt resource value: 0x7f0a0184
			public const int OdoAboveThresholdMessageText = 2131296644;

			// aapt resource value: 0x7f0a0185
			public const int OdoAboveThresholdMessageTextUs = 2131296645;

			// aapt resource value: 0x7f0a0186
			public const int OdoCannotBeGreaterThanMaxMessageText = 2131296646;

			// aapt resource value: 0x7f0a0183
			public const int OdoCannotBeLowerMessageText = 2131296643;

			// aapt resource value: 0x7f0a01e8
			public const int OdoOverrideMessageText = 2131296744;

			// aapt resource value: 0x7f0a017f
			public const int OdometerText = 2131296639;

			// aapt resource value: 0x7f0a0224
			public const int OffDutyCode = 2131296804;

			// aapt resource value: 0x7f0a00d5
			public const int OfflineAlertText = 2131296469;

			// aapt resource value: 0x7f0a00d4
			public const int OfflineAlertTitle = 2131296468;

			// aapt resource value: 0x7f0a00d2
			public const int OkText = 2131296466;

			// aapt resource value: 0x7f0a0225
			public const int OnDutyCode = 2131296805;

			// aapt resource value: 0x7f0a0260
			public const int OrganizationNameMandatory = 2131296864;

			// aapt resource value: 0x7f0a01b1
			public const int PDFViewerNotAvailableMessage = 2131296689;

			// aapt resource value: 0x7f0a01d6
			public const int PassedText = 2131296726;

			// aapt resource value: 0x7f0a00f0
			public const int PassphraseText = 2131296496;

			// aapt resource value: 0x7f0a0093
			public const int PasswordHintText = 2131296403;

			// aapt resource value: 0x7f0a0092
			public const int PasswordText = 2131296402;

			// aapt resource value: 0x7f0a0154
			public const int PastStartDateNotAllowedMessageText = 2131296596;

			// aapt resource value: 0x7f0a01b3
			public const int PeriodNoEntriesMessageText = 2131296691;

			// aapt resource value: 0x7f0a00af
			public const int PersonalDetailsText = 2131296431;

			// aapt resource value: 0x7f0a00ac
			public const int PhoneHintText = 2131296428;

			// aapt resource value: 0x7f0a00ab
			public const int PhoneText = 2131296427;

			// aapt resource value: 0x7f0a0097
			public const int PilotFeedbackEmailAddress = 2131296407;

			// aapt resource value: 0x7f0a0096
			public const int PilotFeedbackEmailSubject = 2131296406;

			// aapt resource value: 0x7f0a00a4
			public const int PostCodeHintText = 2131296420;

			// aapt resource value: 0x7f0a00a3
			public const int PostCodeText = 2131296419;

			// aapt resource value: 0x7f0a014e
			public const int PreviousWorkNotEndedMessageText = 2131296590;

			// aapt resource value: 0x7f0a0127
			public const int ProceedMessageText = 2131296551;

			// aapt resource value: 0x7f0a029f
			public const int ReadyFor = 2131296927;

			// aapt resource value: 0x7f0a029e
			public const int ReadyForNewPeriod = 2131296926;

			// aapt resource value: 0x7f0a02a4
			public const int Recommended = 2131296932;

			// aapt resource value: 0x7f0a02a3
			public const int RecommendedRest = 2131296931;

			// aapt resource value: 0x7f0a00a6
			public const int RegionHintText = 2131296422;

			// aapt resource value: 0x7f0a00a5
			public const int RegionText = 2131296421;

			// aapt resource value: 0x7f0a0110
			public const int RegistrationText = 2131296528;

			// aapt resource value: 0x7f0a0111
			public const int RegistrationTextUS = 2131296529;

			// aapt resource value: 0x7f0a029a
			public const int Remaining = 2131296922;

			// aapt resource value: 0x7f0a01ec
			public const int RemarksHintText = 2131296748;

			// aapt resource value: 0x7f0a01eb
			public const int RemarksText = 2131296747;

			// aapt resource value: 0x7f0a01ea
			public const int RemarksTextUnderline = 2131296746;

			// aapt resource value: 0x7f0a00f7
			public const int RemovingAssociationText = 2131296503;

			// aapt resource value: 0x7f0a00f6
			public const int RemovingAssociationTitle = 2131296502;

			// aapt resource value: 0x7f0a00e5
			public const int ReplyToMessageButtonText = 2131296485;

			// aapt resource value: 0x7f0a0275
			public const int RequestDemoLogbookCopyMessage = 2131296885;

			// aapt resource value: 0x7f0a0274
			public const int RequestDemoLogbookCopyTitle = 2131296884;

			// aapt resource value: 0x7f0a027a
			public const int RequestInformationButtonText = 2131296890;

			// aapt resource value: 0x7f0a0104
			public const int RequestInformationMenuText = 2131296516;

			// aapt resource value: 0x7f0a0277
			public const int RequestLogbookCopyMessage = 2131296887;

			// aapt resource value: 0x7f0a0276
			public const int RequestLogbookCopyTitle = 2131296886;

			// aapt resource value: 0x7f0a026f
			public const int RequestMoreInformation = 2131296879;

			// aapt resource value: 0x7f0a0269
			public const int RequestMoreInformationOffLineToBeSentLaterMessage = 2131296873;

			// aapt resource value: 0x7f0a0268
			public const int RequestMoreInformationOffLineToBeSentLaterTitle = 2131296872;

			// aapt resource value: 0x7f0a026b
			public const int RequestMoreInformationSentMessage = 2131296875;

			// aapt resource value: 0x7f0a026a
			public const int RequestMoreInformationSentTitle = 2131296874;

			// aapt resource value: 0x7f0a01a0
			public const int RequestedByHintText = 2131296672;

			// aapt resource value: 0x7f0a019f
			public const int RequestedByText = 2131296671;

			// aapt resource value: 0x7f0a00bf
			public const int RequiredFieldsMessage = 2131296447;

			// aapt resource value: 0x7f0a02a9
			public const int Reset = 2131296937;

			// aapt resource value: 0x7f0a0106
			public const int ResetDemoMenuText = 2131296518;

			// aapt resource value: 0x7f0a0273
			public const int ResetDemoMenuTitle = 2131296883;

			// aapt resource value: 0x7f0a0272
			public const int ResetDemoMessage = 2131296882;

			// aapt resource value: 0x7f0a0271
			public const int ResetDemoTitle = 2131296881;

			// aapt resource value: 0x7f0a02a5
			public const int Rest = 2131296933;

			// aapt resource value: 0x7f0a017b
			public const int RestBeforeFinishWorkNoteMessageText = 2131296635;

			// aapt resource value: 0x7f0a0146
			public const int RestBeforeFinishWorkText = 2131296582;

			// aapt resource value: 0x7f0a018e
			public const int RestDueText = 2131296654;

			// aapt resource value: 0x7f0a016f
			public const int RestInsufficientCreateViolationMessageText = 2131296623;

			// aapt resource value: 0x7f0a0204
			public const int RestInsufficientCreateViolationMessageText_US = 2131296772;

			// aapt resource value: 0x7f0a0177
			public const int RestInsufficientStartWorkMessageText = 2131296631;

			// aapt resource value: 0x7f0a01f4
			public const int RestInsufficientStartWorkMessageText_US = 2131296756;

			// aapt resource value: 0x7f0a0176
			public const int RestInsufficientStartWorkNoteMessageText = 2131296630;

			// aapt resource value: 0x7f0a01f3
			public const int RestInsufficientStartWorkNoteMessageText_US = 2131296755;

			// aapt resource value: 0x7f0a016e
			public const int RestInsufficientWarningMessageText = 2131296622;

			// aapt resource value: 0x7f0a0203
			public const int RestInsufficientWarningMessageText_US = 2131296771;

			// aapt resource value: 0x7f0a0145
			public const int RestOkayForNewWorkDayText = 2131296581;

			// aapt resource value: 0x7f0a0144
			public const int RestOkayForNewWorkPeriodText = 2131296580;

			// aapt resource value: 0x7f0a017a
			public const int RestRevertedToFinishWorkNoteMessageText = 2131296634;

			// aapt resource value: 0x7f0a0196
			public const int RestSufficientMessageText = 2131296662;

			// aapt resource value: 0x7f0a0208
			public const int RestSufficientMessageText_US = 2131296776;

			// aapt resource value: 0x7f0a0164
			public const int RestText = 2131296612;

			// aapt resource value: 0x7f0a0156
			public const int RestTimeDurationAndPeriodDateTimeNoteMessageText = 2131296598;

			// aapt resource value: 0x7f0a015a
			public const int RestTimeDurationMessageFormattedText = 2131296602;

			// aapt resource value: 0x7f0a0157
			public const int RestTimeDurationMessageText = 2131296599;

			// aapt resource value: 0x7f0a01f2
			public const int RestTimeDurationMessageText_US = 2131296754;

			// aapt resource value: 0x7f0a0155
			public const int RestTimeDurationNoteMessageText = 2131296597;

			// aapt resource value: 0x7f0a01f1
			public const int RestTimeDurationNoteMessageText_US = 2131296753;

			// aapt resource value: 0x7f0a0147
			public const int RestTimeInsufficientMessageText = 2131296583;

			// aapt resource value: 0x7f0a01fe
			public const int RestTimeInsufficientMessageText_US = 2131296766;

			// aapt resource value: 0x7f0a0169
			public const int RestingText = 2131296617;

			// aapt resource value: 0x7f0a00ca
			public const int RetryDialogText = 2131296458;

			// aapt resource value: 0x7f0a020f
			public const int SameDriverNameNotAllowedMessageText = 2131296783;

			// aapt resource value: 0x7f0a00c7
			public const int SaveText = 2131296455;

			// aapt resource value: 0x7f0a0131
			public const int SaveVehicleText = 2131296561;

			// aapt resource value: 0x7f0a01ee
			public const int SavingRemark = 2131296750;

			// aapt resource value: 0x7f0a0083
			public const int ScreenType = 2131296387;

			// aapt resource value: 0x7f0a00db
			public const int SendMessageButtonText = 2131296475;

			// aapt resource value: 0x7f0a0257
			public const int SendingRequestMessage = 2131296855;

			// aapt resource value: 0x7f0a0136
			public const int SetVehicleMessageText = 2131296566;

			// aapt resource value: 0x7f0a0132
			public const int SetVehicleText = 2131296562;

			// aapt resource value: 0x7f0a013f
			public const int SettingsText = 2131296575;

			// aapt resource value: 0x7f0a00c2
			public const int SetupInfo1 = 2131296450;

			// aapt resource value: 0x7f0a0091
			public const int SetupScreenChangeRegion = 2131296401;

			// aapt resource value: 0x7f0a00ed
			public const int ShowQuickMessagesText = 2131296493;

			// aapt resource value: 0x7f0a0256
			public const int SigningUpMessage = 2131296854;

			// aapt resource value: 0x7f0a0223
			public const int SleeperBerthCode = 2131296803;

			// aapt resource value: 0x7f0a01ab
			public const int SnapshotAddRemarks = 2131296683;

			// aapt resource value: 0x7f0a01b0
			public const int SnapshotEmailOfflineConfirmationText = 2131296688;

			// aapt resource value: 0x7f0a01ae
			public const int SnapshotEmailOfflineMessageText = 2131296686;

			// aapt resource value: 0x7f0a01af
			public const int SnapshotEmailOnlineConfirmationText = 2131296687;

			// aapt resource value: 0x7f0a01ad
			public const int SnapshotEmailOnlineMessageText = 2131296685;

			// aapt resource value: 0x7f0a01a5
			public const int SnapshotIdText = 2131296677;

			// aapt resource value: 0x7f0a019d
			public const int SnapshotOverviewMessageText = 2131296669;

			// aapt resource value: 0x7f0a0291
			public const int SnapshotReportDemoDriverFooterLegend = 2131296913;

			// aapt resource value: 0x7f0a0290
			public const int SnapshotReportDemoDriverWatermark = 2131296912;

			// aapt resource value: 0x7f0a028e
			public const int SnapshotReportTitle = 2131296910;

			// aapt resource value: 0x7f0a028f
			public const int SnapshotReportTitleDemoDriver = 2131296911;

			// aapt resource value: 0x7f0a01ac
			public const int SnapshotSendByEmail = 2131296684;

			// aapt resource value: 0x7f0a01a4
			public const int SnapshotSummaryMessageText = 2131296676;

			// aapt resource value: 0x7f0a01a3
			public const int SnapshotTakenText = 2131296675;

			// aapt resource value: 0x7f0a01aa
			public const int SnapshotViewPDF = 2131296682;

			// aapt resource value: 0x7f0a02ab
			public const int SplitSleeper = 2131296939;

			// aapt resource value: 0x7f0a02aa
			public const int SplitSleeperRest = 2131296938;

			// aapt resource value: 0x7f0a0115
			public const int StartDateText = 2131296533;

			// aapt resource value: 0x7f0a0114
			public const int StartDateTimeText = 2131296532;

			// aapt resource value: 0x7f0a016c
			public const int StartDrivingText = 2131296620;

			// aapt resource value: 0x7f0a0152
			public const int StartTimeConflictMessageText = 2131296594;

			// aapt resource value: 0x7f0a0116
			public const int StartTimeText = 2131296534;

			// aapt resource value: 0x7f0a01a7
			public const int StartWorkPeriodText = 2131296679;

			// aapt resource value: 0x7f0a0138
			public const int StopButtonText = 2131296568;

			// aapt resource value: 0x7f0a0182
			public const int StopDriveModeConfirmText = 2131296642;

			// aapt resource value: 0x7f0a016d
			public const int StopDrivingText = 2131296621;

			// aapt resource value: 0x7f0a026d
			public const int Submit = 2131296877;

			// aapt resource value: 0x7f0a00c6
			public const int SubmitText = 2131296454;

			// aapt resource value: 0x7f0a029c
			public const int Suggested = 2131296924;

			// aapt resource value: 0x7f0a029b
			public const int SuggestedEndDriving = 2131296923;

			// aapt resource value: 0x7f0a01d2
			public const int SwipeDownText = 2131296722;

			// aapt resource value: 0x7f0a01d1
			public const int SwipeUpText = 2131296721;

			// aapt resource value: 0x7f0a02b4
			public const int Syncing = 2131296948;

			// aapt resource value: 0x7f0a016b
			public const int TakeSnapshotText = 2131296619;

			// aapt resource value: 0x7f0a01ef
			public const int TakeSnapshotText_US = 2131296751;

			// aapt resource value: 0x7f0a0216
			public const int TenHourEquivalenceMetText = 2131296790;

			// aapt resource value: 0x7f0a027d
			public const int TermsAndConditions = 2131296893;

			// aapt resource value: 0x7f0a0100
			public const int TermsAndConditionsMenuText = 2131296512;

			// aapt resource value: 0x7f0a00a9
			public const int TermsAndConditionsText = 2131296425;

			// aapt resource value: 0x7f0a02ac
			public const int ThirtyMinuteRest = 2131296940;

			// aapt resource value: 0x7f0a02b0
			public const int TimeDriving = 2131296944;

			// aapt resource value: 0x7f0a0194
			public const int TimeEarlyCurrentEntryMessageText = 2131296660;

			// aapt resource value: 0x7f0a0193
			public const int TimeEarlyLastEntryMessageText = 2131296659;

			// aapt resource value: 0x7f0a010b
			public const int TimeFormat = 2131296523;

			// aapt resource value: 0x7f0a02af
			public const int TimeOnDuty = 2131296943;

			// aapt resource value: 0x7f0a02a6
			public const int TimeRested = 2131296934;

			// aapt resource value: 0x7f0a01b8
			public const int TimeoutAlertText = 2131296696;

			// aapt resource value: 0x7f0a01b7
			public const int TimeoutAlertTitle = 2131296695;

			// aapt resource value: 0x7f0a01a6
			public const int TimestampText = 2131296678;

			// aapt resource value: 0x7f0a018b
			public const int TotalBreakTimeText = 2131296651;

			// aapt resource value: 0x7f0a02ae
			public const int TotalHoursLabel = 2131296942;

			// aapt resource value: 0x7f0a01a8
			public const int TotalHoursText = 2131296680;

			// aapt resource value: 0x7f0a01a9
			public const int TotalViolationsText = 2131296681;

			// aapt resource value: 0x7f0a018a
			public const int TotalWorkHoursText = 2131296650;

			// aapt resource value: 0x7f0a0222
			public const int TrailerNumberText = 2131296802;

			// aapt resource value: 0x7f0a0219
			public const int TrailerText = 2131296793;

			// aapt resource value: 0x7f0a0133
			public const int UnknownVehicleMessageText = 2131296563;

			// aapt resource value: 0x7f0a0134
			public const int UnknownVehicleMessageTextUs = 2131296564;

			// aapt resource value: 0x7f0a022a
			public const int UnsatisfiedRestViolationText = 2131296810;

			// aapt resource value: 0x7f0a0247
			public const int UpdateAvailableDialogButtonCancel = 2131296839;

			// aapt resource value: 0x7f0a0246
			public const int UpdateAvailableDialogButtonRemind = 2131296838;

			// aapt resource value: 0x7f0a0245
			public const int UpdateAvailableDialogButtonUpdateNow = 2131296837;

			// aapt resource value: 0x7f0a0244
			public const int UpdateAvailableDialogMessage = 2131296836;

			// aapt resource value: 0x7f0a0242
			public const int UpdateAvailableDialogTitle = 2131296834;

			// aapt resource value: 0x7f0a0243
			public const int UpdateAvailableDialogWithDateMessage = 2131296835;

			// aapt resource value: 0x7f0a0249
			public const int UpdateMandatoryDialogMessage = 2131296841;

			// aapt resource value: 0x7f0a0248
			public const int UpdateMandatoryDialogTitle = 2131296840;

			// aapt resource value: 0x7f0a024a
			public const int UpdateMandatoryDialogUpdateNow = 2131296842;

			// aapt resource value: 0x7f0a01d3
			public const int UpgradeMessageText = 2131296723;

			// aapt resource value: 0x7f0a0135
			public const int UseVehicleText = 2131296565;

			// aapt resource value: 0x7f0a0125
			public const int ValidBreakMessageText = 2131296549;

			// aapt resource value: 0x7f0a0200
			public const int ValidBreakMessageText_US = 2131296768;

			// aapt resource value: 0x7f0a0264
			public const int ValidationCellNumberIsEmpty = 2131296868;

			// aapt resource value: 0x7f0a0263
			public const int ValidationEmailIsInvalid = 2131296867;

			// aapt resource value: 0x7f0a0261
			public const int ValidationFirstNameIsEmpty = 2131296865;

			// aapt resource value: 0x7f0a0262
			public const int ValidationLastNameIsEmpty = 2131296866;

			// aapt resource value: 0x7f0a0265
			public const int ValidationZipCodeIsEmpty = 2131296869;

			// aapt resource value: 0x7f0a00ff
			public const int VehicleInspectionButton = 2131296511;

			// aapt resource value: 0x7f0a00fe
			public const int VehicleInspectionMenuText = 2131296510;

			// aapt resource value: 0x7f0a012e
			public const int VehicleOdoTextUS = 2131296558;

			// aapt resource value: 0x7f0a00c4
			public const int VehicleRegoEditTextHint = 2131296452;

			// aapt resource value: 0x7f0a0129
			public const int VehicleRegoText = 2131296553;

			// aapt resource value: 0x7f0a0215
			public const int VehicleRequiredForDrivingMessageText = 2131296789;

			// aapt resource value: 0x7f0a01d8
			public const int VehicleText = 2131296728;

			// aapt resource value: 0x7f0a0082
			public const int VersionNumber = 2131296386;

			// aapt resource value: 0x7f0a01d9
			public const int ViewDetailsText = 2131296729;

			// aapt resource value: 0x7f0a00f2
			public const int ViewErrorsActivityText = 2131296498;

			// aapt resource value: 0x7f0a0297
			public const int Violation = 2131296919;

			// aapt resource value: 0x7f0a0214
			public const int ViolationRestartNoteMessageText = 2131296788;

			// aapt resource value: 0x7f0a01d0
			public const int VoiceMessageCannotBeSent = 2131296720;

			// aapt resource value: 0x7f0a01cd
			public const int VoiceWarningHigh = 2131296717;

			// aapt resource value: 0x7f0a01cf
			public const int VoiceWarningLow = 2131296719;

			// aapt resource value: 0x7f0a01ce
			public const int VoiceWarningMedium = 2131296718;

			// aapt resource value: 0x7f0a01cc
			public const int VoiceWarningSevere = 2131296716;

			// aapt resource value: 0x7f0a0140
			public const int WaitProgressDialogText = 2131296576;

			// aapt resource value: 0x7f0a00e7
			public const int WebServiceErrorText = 2131296487;

			// aapt resource value: 0x7f0a00e6
			public const int WebServiceErrorTitleText = 2131296486;

			// aapt resource value: 0x7f0a00e9
			public const int WebServiceServerDownErrorText = 2131296489;

			// aapt resource value: 0x7f0a00e8
			public const int WebServiceServerDownErrorTitleText = 2131296488;

			// aapt resource value: 0x7f0a02a1
			public const int WindowLeft = 2131296929;

			// aapt resource value: 0x7f0a0189
			public const int WorkDayEndText = 2131296649;

			// aapt resource value: 0x7f0a0151
			public const int WorkDayLimitExceededMessageText = 2131296593;

			// aapt resource value: 0x7f0a01ff
			public const int WorkDayLimitExceededMessageText_US = 2131296767;

			// aapt resource value: 0x7f0a0179
			public const int WorkDayLimitMessageText = 2131296633;

			// aapt resource value: 0x7f0a0188
			public const int WorkDayStartText = 2131296648;

			// aapt resource value: 0x7f0a0165
			public const int WorkDrivingText = 2131296613;

			// aapt resource value: 0x7f0a01e9
			public const int WorkSummaryText = 2131296745;

			// aapt resource value: 0x7f0a0167
			public const int WorkingText = 2131296615;

			// aapt resource value: 0x7f0a01b5
			public const int WrongEmailFormatMessageText = 2131296693;

			// aapt resource value: 0x7f0a01b6
			public const int WrongLicenceFormatMessageText = 2131296694;

			// aapt resource value: 0x7f0a00d0
			public const int YesText = 2131296464;

			// aapt resource value: 0x7f0a025f
			public const int ZipCodeMandatory = 2131296863;

			// aapt resource value: 0x7f0a0021
			public const int abc_action_bar_home_description = 2131296289;

			// aapt resource value: 0x7f0a0022
			public const int abc_action_bar_home_description_format = 2131296290;

			// aapt resource value: 0x7f0a0023
			public const int abc_action_bar_home_subtitle_description_format = 2131296291;

			// aapt resource value: 0x7f0a0024
			public const int abc_action_bar_up_description = 2131296292;

			// aapt resource value: 0x7f0a0025
			public const int abc_action_menu_overflow_description = 2131296293;

			// aapt resource value: 0x7f0a0026
			public const int abc_action_mode_done = 2131296294;

			// aapt resource value: 0x7f0a0027
			public const int abc_activity_chooser_view_see_all = 2131296295;

			// aapt resource value: 0x7f0a0028
			public const int abc_activitychooserview_choose_application = 2131296296;

			// aapt resource value: 0x7f0a0029
			public const int abc_capital_off = 2131296297;

			// aapt resource value: 0x7f0a002a
			public const int abc_capital_on = 2131296298;

			// aapt resource value: 0x7f0a002b
			public const int abc_search_hint = 2131296299;

			// aapt resource value: 0x7f0a002c
			public const int abc_searchview_description_clear = 2131296300;

			// aapt resource value: 0x7f0a002d
			public const int abc_searchview_description_query = 2131296301;

			// aapt resource value: 0x7f0a002e
			public const int abc_searchview_description_search = 2131296302;

			// aapt resource value: 0x7f0a002f
			public const int abc_searchview_description_submit = 2131296303;

			// aapt resource value: 0x7f0a0030
			public const int abc_searchview_description_voice = 2131296304;

			// aapt resource value: 0x7f0a0031
			public const int abc_shareactionprovider_share_with = 2131296305;

			// aapt resource value: 0x7f0a0032
			public const int abc_shareactionprovider_share_with_application = 2131296306;

			// aapt resource value: 0x7f0a0033
			public const int abc_toolbar_collapse_description = 2131296307;

			// aapt resource value: 0x7f0a0039
			public const int app_name = 2131296313;

			// aapt resource value: 0x7f0a0035
			public const int appbar_scrolling_view_behavior = 2131296309;

			// aapt resource value: 0x7f0a008e
			public const int apply = 2131296398;

			// aapt resource value: 0x7f0a0003
			public const int auth_google_play_services_client_facebook_display_name = 2131296259;

			// aapt resource value: 0x7f0a0002
			public const int auth_google_play_services_client_google_display_name = 2131296258;

			// aapt resource value: 0x7f0a0036
			public const int bottom_sheet_behavior = 2131296310;

			// aapt resource value: 0x7f0a0088
			public const int cancel = 2131296392;

			// aapt resource value: 0x7f0a0089
			public const int change = 2131296393;

			// aapt resource value: 0x7f0a0037
			public const int character_counter_pattern = 2131296311;

			// aapt resource value: 0x7f0a008c
			public const int close = 2131296396;

			// aapt resource value: 0x7f0a001a
			public const int common_google_play_services_api_unavailable_text = 2131296282;

			// aapt resource value: 0x7f0a000c
			public const int common_google_play_services_enable_button = 2131296268;

			// aapt resource value: 0x7f0a000b
			public const int common_google_play_services_enable_text = 2131296267;

			// aapt resource value: 0x7f0a000a
			public const int common_google_play_services_enable_title = 2131296266;

			// aapt resource value: 0x7f0a0009
			public const int common_google_play_services_install_button = 2131296265;

			// aapt resource value: 0x7f0a0007
			public const int common_google_play_services_install_text_phone = 2131296263;

			// aapt resource value: 0x7f0a0008
			public const int common_google_play_services_install_text_tablet = 2131296264;

			// aapt resource value: 0x7f0a0006
			public const int common_google_play_services_install_title = 2131296262;

			// aapt resource value: 0x7f0a0015
			public const int common_google_play_services_invalid_account_text = 2131296277;

			// aapt resource value: 0x7f0a0014
			public const int common_google_play_services_invalid_account_title = 2131296276;

			// aapt resource value: 0x7f0a0013
			public const int common_google_play_services_network_error_text = 2131296275;

			// aapt resource value: 0x7f0a0012
			public const int common_google_play_services_network_error_title = 2131296274;

			// aapt resource value: 0x7f0a0005
			public const int common_google_play_services_notification_ticker = 2131296261;

			// aapt resource value: 0x7f0a001e
			public const int common_google_play_services_restricted_profile_text = 2131296286;

			// aapt resource value: 0x7f0a001d
			public const int common_google_play_services_restricted_profile_title = 2131296285;

			// aapt resource value: 0x7f0a001c
			public const int common_google_play_services_sign_in_failed_text = 2131296284;

			// aapt resource value: 0x7f0a001b
			public const int common_google_play_services_sign_in_failed_title = 2131296283;

			// aapt resource value: 0x7f0a0004
			public const int common_google_play_services_unknown_issue = 2131296260;

			// aapt resource value: 0x7f0a0017
			public const int common_google_play_services_unsupported_text = 2131296279;

			// aapt resource value: 0x7f0a0016
			public const int common_google_play_services_unsupported_title = 2131296278;

			// aapt resource value: 0x7f0a0018
			public const int common_google_play_services_update_button = 2131296280;

			// aapt resource value: 0x7f0a000e
			public const int common_google_play_services_update_text = 2131296270;

			// aapt resource value: 0x7f0a000d
			public const int common_google_play_services_update_title = 2131296269;

			// aapt resource value: 0x7f0a0011
			public const int common_google_play_services_updating_text = 2131296273;

			// aapt resource value: 0x7f0a0010
			public const int common_google_play_services_updating_title = 2131296272;

			// aapt resource value: 0x7f0a000f
			public const int common_google_play_services_wear_update_text = 2131296271;

			// aapt resource value: 0x7f0a0019
			public const int common_open_on_phone = 2131296281;

			// aapt resource value: 0x7f0a001f
			public const int common_signin_button_text = 2131296287;

			// aapt resource value: 0x7f0a0020
			public const int common_signin_button_text_long = 2131296288;

			// aapt resource value: 0x7f0a008d
			public const int confirm = 2131296397;

			// aapt resource value: 0x7f0a02b3
			public const int databaseMigrationMessage = 2131296947;

			// aapt resource value: 0x7f0a003a
			public const int hockeyapp_crash_dialog_app_name_fallback = 2131296314;

			// aapt resource value: 0x7f0a003b
			public const int hockeyapp_crash_dialog_message = 2131296315;

			// aapt resource value: 0x7f0a003c
			public const int hockeyapp_crash_dialog_negative_button = 2131296316;

			// aapt resource value: 0x7f0a003d
			public const int hockeyapp_crash_dialog_neutral_button = 2131296317;

			// aapt resource value: 0x7f0a003e
			public const int hockeyapp_crash_dialog_positive_button = 2131296318;

			// aapt resource value: 0x7f0a003f
			public const int hockeyapp_crash_dialog_title = 2131296319;

			// aapt resource value: 0x7f0a0040
			public const int hockeyapp_dialog_error_message = 2131296320;

			// aapt resource value: 0x7f0a0041
			public const int hockeyapp_dialog_error_title = 2131296321;

			// aapt resource value: 0x7f0a0042
			public const int hockeyapp_dialog_negative_button = 2131296322;

			// aapt resource value: 0x7f0a0043
			public const int hockeyapp_dialog_positive_button = 2131296323;

			// aapt resource value: 0x7f0a0044
			public const int hockeyapp_download_failed_dialog_message = 2131296324;

			// aapt resource value: 0x7f0a0045
			public const int hockeyapp_download_failed_dialog_negative_button = 2131296325;

			// aapt resource value: 0x7f0a0046
			public const int hockeyapp_download_failed_dialog_positive_button = 2131296326;

			// aapt resource value: 0x7f0a0047
			public const int hockeyapp_download_failed_dialog_title = 2131296327;

			// aapt resource value: 0x7f0a0048
			public const int hockeyapp_error_no_network_message = 2131296328;

			// aapt resource value: 0x7f0a0049
			public const int hockeyapp_expiry_info_text = 2131296329;

			// aapt resource value: 0x7f0a004a
			public const int hockeyapp_expiry_info_title = 2131296330;

			// aapt resource value: 0x7f0a004b
			public const int hockeyapp_feedback_attach_file = 2131296331;

			// aapt resource value: 0x7f0a004c
			public const int hockeyapp_feedback_attach_picture = 2131296332;

			// aapt resource value: 0x7f0a004d
			public const int hockeyapp_feedback_attachment_button_text = 2131296333;

			// aapt resource value: 0x7f0a004e
			public const int hockeyapp_feedback_attachment_error = 2131296334;

			// aapt resource value: 0x7f0a004f
			public const int hockeyapp_feedback_attachment_loading = 2131296335;

			// aapt resource value: 0x7f0a0050
			public const int hockeyapp_feedback_email_hint = 2131296336;

			// aapt resource value: 0x7f0a0051
			public const int hockeyapp_feedback_failed_text = 2131296337;

			// aapt resource value: 0x7f0a0052
			public const int hockeyapp_feedback_failed_title = 2131296338;

			// aapt resource value: 0x7f0a0053
			public const int hockeyapp_feedback_fetching_feedback_text = 2131296339;

			// aapt resource value: 0x7f0a0054
			public const int hockeyapp_feedback_generic_error = 2131296340;

			// aapt resource value: 0x7f0a0055
			public const int hockeyapp_feedback_last_updated_text = 2131296341;

			// aapt resource value: 0x7f0a0056
			public const int hockeyapp_feedback_max_attachments_allowed = 2131296342;

			// aapt resource value: 0x7f0a0057
			public const int hockeyapp_feedback_message_hint = 2131296343;

			// aapt resource value: 0x7f0a0058
			public const int hockeyapp_feedback_name_hint = 2131296344;

			// aapt resource value: 0x7f0a0059
			public const int hockeyapp_feedback_refresh_button_text = 2131296345;

			// aapt resource value: 0x7f0a005a
			public const int hockeyapp_feedback_response_button_text = 2131296346;

			// aapt resource value: 0x7f0a005b
			public const int hockeyapp_feedback_select_file = 2131296347;

			// aapt resource value: 0x7f0a005c
			public const int hockeyapp_feedback_select_picture = 2131296348;

			// aapt resource value: 0x7f0a005d
			public const int hockeyapp_feedback_send_button_text = 2131296349;

			// aapt resource value: 0x7f0a005e
			public const int hockeyapp_feedback_send_generic_error = 2131296350;

			// aapt resource value: 0x7f0a005f
			public const int hockeyapp_feedback_send_network_error = 2131296351;

			// aapt resource value: 0x7f0a0060
			public const int hockeyapp_feedback_sending_feedback_text = 2131296352;

			// aapt resource value: 0x7f0a0061
			public const int hockeyapp_feedback_subject_hint = 2131296353;

			// aapt resource value: 0x7f0a0062
			public const int hockeyapp_feedback_title = 2131296354;

			// aapt resource value: 0x7f0a0063
			public const int hockeyapp_feedback_validate_email_empty = 2131296355;

			// aapt resource value: 0x7f0a0064
			public const int hockeyapp_feedback_validate_email_error = 2131296356;

			// aapt resource value: 0x7f0a0065
			public const int hockeyapp_feedback_validate_name_error = 2131296357;

			// aapt resource value: 0x7f0a0066
			public const int hockeyapp_feedback_validate_subject_error = 2131296358;

			// aapt resource value: 0x7f0a0067
			public const int hockeyapp_feedback_validate_text_error = 2131296359;

			// aapt resource value: 0x7f0a0068
			public const int hockeyapp_login_email_hint = 2131296360;

			// aapt resource value: 0x7f0a0069
			public const int hockeyapp_login_headline_text = 2131296361;

			// aapt resource value: 0x7f0a006a
			public const int hockeyapp_login_headline_text_email_only = 2131296362;

			// aapt resource value: 0x7f0a006b
			public const int hockeyapp_login_login_button_text = 2131296363;

			// aapt resource value: 0x7f0a006c
			public const int hockeyapp_login_missing_credentials_toast = 2131296364;

			// aapt resource value: 0x7f0a006d
			public const int hockeyapp_login_password_hint = 2131296365;

			// aapt resource value: 0x7f0a006e
			public const int hockeyapp_paint_dialog_message = 2131296366;

			// aapt resource value: 0x7f0a006f
			public const int hockeyapp_paint_dialog_negative_button = 2131296367;

			// aapt resource value: 0x7f0a0070
			public const int hockeyapp_paint_dialog_neutral_button = 2131296368;

			// aapt resource value: 0x7f0a0071
			public const int hockeyapp_paint_dialog_positive_button = 2131296369;

			// aapt resource value: 0x7f0a0072
			public const int hockeyapp_paint_indicator_toast = 2131296370;

			// aapt resource value: 0x7f0a0073
			public const int hockeyapp_paint_menu_clear = 2131296371;

			// aapt resource value: 0x7f0a0074
			public const int hockeyapp_paint_menu_save = 2131296372;

			// aapt resource value: 0x7f0a0075
			public const int hockeyapp_paint_menu_undo = 2131296373;

			// aapt resource value: 0x7f0a0076
			public const int hockeyapp_permission_dialog_negative_button = 2131296374;

			// aapt resource value: 0x7f0a0077
			public const int hockeyapp_permission_dialog_positive_button = 2131296375;

			// aapt resource value: 0x7f0a0078
			public const int hockeyapp_permission_update_message = 2131296376;

			// aapt resource value: 0x7f0a0079
			public const int hockeyapp_permission_update_title = 2131296377;

			// aapt resource value: 0x7f0a007a
			public const int hockeyapp_update_button = 2131296378;

			// aapt resource value: 0x7f0a007b
			public const int hockeyapp_update_dialog_message = 2131296379;

			// aapt resource value: 0x7f0a007c
			public const int hockeyapp_update_dialog_negative_button = 2131296380;

			// aapt resource value: 0x7f0a007d
			public const int hockeyapp_update_dialog_positive_button = 2131296381;

			// aapt resource value: 0x7f0a007e
			public const int hockeyapp_update_dialog_title = 2131296382;

			// aapt resource value: 0x7f0a007f
			public const int hockeyapp_update_mandatory_toast = 2131296383;

			// aapt resource value: 0x7f0a0080
			public const int hockeyapp_update_version_details_label = 2131296384;

			// aapt resource value: 0x7f0a0038
			public const int library_name = 2131296312;

			// aapt resource value: 0x7f0a0087
			public const int ok = 2131296391;

			// aapt resource value: 0x7f0a0001
			public const int place_autocomplete_clear_button = 2131296257;

			// aapt resource value: 0x7f0a0000
			public const int place_autocomplete_search_hint = 2131296256;

			// aapt resource value: 0x7f0a008a
			public const int retry = 2131296394;

			// aapt resource value: 0x7f0a008b
			public const int save = 2131296395;

			// aapt resource value: 0x7f0a0034
			public const int status_bar_notification_info_overflow = 2131296308;
		}
	}
}
#pragma warning restore 1591
