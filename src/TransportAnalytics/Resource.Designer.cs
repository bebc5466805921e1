#pragma warning disable 1591

namespace TransportAnalytics
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues()
		{
		}
		
		public partial class Attribute
		{
			
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute()
			{
			}
		}
		
		public partial class Drawable
		{
			
			// aapt resource value: 0x7f020000
			public const int Icon = 2130837504;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public partial class Id
		{
			
			// aapt resource value: 0x7f05004c
			public const int btnExit = 2131034188;
			
			// aapt resource value: 0x7f05004d
			public const int btnFeedback = 2131034189;
			
			// aapt resource value: 0x7f05004e
			public const int btnGetFeedback = 2131034190;
			
			// aapt resource value: 0x7f05004f
			public const int btnSearch = 2131034191;
			
			// aapt resource value: 0x7f05001b
			public const int buttonAboutApp = 2131034139;
			
			// aapt resource value: 0x7f050008
			public const int buttonExit = 2131034120;
			
			// aapt resource value: 0x7f050009
			public const int buttonGetFeedback = 2131034121;
			
			// aapt resource value: 0x7f05000a
			public const int buttonGiveFeedback = 2131034122;
			
			// aapt resource value: 0x7f05001d
			public const int buttonSearch = 2131034141;
			
			// aapt resource value: 0x7f05001a
			public const int buttonSubmit = 2131034138;
			
			// aapt resource value: 0x7f050015
			public const int checkBoxAverage = 2131034133;
			
			// aapt resource value: 0x7f05000c
			public const int checkBoxCharge = 2131034124;
			
			// aapt resource value: 0x7f050018
			public const int checkBoxExcellent = 2131034136;
			
			// aapt resource value: 0x7f050016
			public const int checkBoxGood = 2131034134;
			
			// aapt resource value: 0x7f05000d
			public const int checkBoxMeter = 2131034125;
			
			// aapt resource value: 0x7f05000f
			public const int checkBoxMidway = 2131034127;
			
			// aapt resource value: 0x7f050012
			public const int checkBoxMisbehaving = 2131034130;
			
			// aapt resource value: 0x7f050013
			public const int checkBoxMolestation = 2131034131;
			
			// aapt resource value: 0x7f050019
			public const int checkBoxOutstanding = 2131034137;
			
			// aapt resource value: 0x7f050010
			public const int checkBoxOverloading = 2131034128;
			
			// aapt resource value: 0x7f050011
			public const int checkBoxRashDriving = 2131034129;
			
			// aapt resource value: 0x7f05000e
			public const int checkBoxRefusal = 2131034126;
			
			// aapt resource value: 0x7f050017
			public const int checkBoxVeryGood = 2131034135;
			
			// aapt resource value: 0x7f05000b
			public const int editVehicleNumber = 2131034123;
			
			// aapt resource value: 0x7f050007
			public const int frameLayout1 = 2131034119;
			
			// aapt resource value: 0x7f050014
			public const int frameLayout2 = 2131034132;
			
			// aapt resource value: 0x7f050000
			public const int scrollView1 = 2131034112;
			
			// aapt resource value: 0x7f05001e
			public const int tableLayout1 = 2131034142;
			
			// aapt resource value: 0x7f05001f
			public const int tableRow1 = 2131034143;
			
			// aapt resource value: 0x7f05003a
			public const int tableRow10 = 2131034170;
			
			// aapt resource value: 0x7f05003d
			public const int tableRow11 = 2131034173;
			
			// aapt resource value: 0x7f050040
			public const int tableRow12 = 2131034176;
			
			// aapt resource value: 0x7f050043
			public const int tableRow13 = 2131034179;
			
			// aapt resource value: 0x7f050046
			public const int tableRow14 = 2131034182;
			
			// aapt resource value: 0x7f050049
			public const int tableRow15 = 2131034185;
			
			// aapt resource value: 0x7f050022
			public const int tableRow2 = 2131034146;
			
			// aapt resource value: 0x7f050025
			public const int tableRow3 = 2131034149;
			
			// aapt resource value: 0x7f050028
			public const int tableRow4 = 2131034152;
			
			// aapt resource value: 0x7f05002b
			public const int tableRow5 = 2131034155;
			
			// aapt resource value: 0x7f05002e
			public const int tableRow6 = 2131034158;
			
			// aapt resource value: 0x7f050031
			public const int tableRow7 = 2131034161;
			
			// aapt resource value: 0x7f050034
			public const int tableRow8 = 2131034164;
			
			// aapt resource value: 0x7f050037
			public const int tableRow9 = 2131034167;
			
			// aapt resource value: 0x7f050005
			public const int textFooter = 2131034117;
			
			// aapt resource value: 0x7f05003b
			public const int textRow10Col1 = 2131034171;
			
			// aapt resource value: 0x7f05003c
			public const int textRow10Col2 = 2131034172;
			
			// aapt resource value: 0x7f05003e
			public const int textRow11Col1 = 2131034174;
			
			// aapt resource value: 0x7f05003f
			public const int textRow11Col2 = 2131034175;
			
			// aapt resource value: 0x7f050041
			public const int textRow12Col1 = 2131034177;
			
			// aapt resource value: 0x7f050042
			public const int textRow12Col2 = 2131034178;
			
			// aapt resource value: 0x7f050044
			public const int textRow13Col1 = 2131034180;
			
			// aapt resource value: 0x7f050045
			public const int textRow13Col2 = 2131034181;
			
			// aapt resource value: 0x7f050047
			public const int textRow14Col1 = 2131034183;
			
			// aapt resource value: 0x7f050048
			public const int textRow14Col2 = 2131034184;
			
			// aapt resource value: 0x7f05004a
			public const int textRow15Col1 = 2131034186;
			
			// aapt resource value: 0x7f05004b
			public const int textRow15Col2 = 2131034187;
			
			// aapt resource value: 0x7f050020
			public const int textRow1Col1 = 2131034144;
			
			// aapt resource value: 0x7f050021
			public const int textRow1Col2 = 2131034145;
			
			// aapt resource value: 0x7f050023
			public const int textRow2Col1 = 2131034147;
			
			// aapt resource value: 0x7f050024
			public const int textRow2Col2 = 2131034148;
			
			// aapt resource value: 0x7f050026
			public const int textRow3Col1 = 2131034150;
			
			// aapt resource value: 0x7f050027
			public const int textRow3Col2 = 2131034151;
			
			// aapt resource value: 0x7f050029
			public const int textRow4Col1 = 2131034153;
			
			// aapt resource value: 0x7f05002a
			public const int textRow4Col2 = 2131034154;
			
			// aapt resource value: 0x7f05002c
			public const int textRow5Col1 = 2131034156;
			
			// aapt resource value: 0x7f05002d
			public const int textRow5Col2 = 2131034157;
			
			// aapt resource value: 0x7f05002f
			public const int textRow6Col1 = 2131034159;
			
			// aapt resource value: 0x7f050030
			public const int textRow6Col2 = 2131034160;
			
			// aapt resource value: 0x7f050032
			public const int textRow7Col1 = 2131034162;
			
			// aapt resource value: 0x7f050033
			public const int textRow7Col2 = 2131034163;
			
			// aapt resource value: 0x7f050035
			public const int textRow8Col1 = 2131034165;
			
			// aapt resource value: 0x7f050036
			public const int textRow8Col2 = 2131034166;
			
			// aapt resource value: 0x7f050038
			public const int textRow9Col1 = 2131034168;
			
			// aapt resource value: 0x7f050039
			public const int textRow9Col2 = 2131034169;
			
			// aapt resource value: 0x7f050001
			public const int textView1 = 2131034113;
			
			// aapt resource value: 0x7f050002
			public const int textView2 = 2131034114;
			
			// aapt resource value: 0x7f050003
			public const int textView4 = 2131034115;
			
			// aapt resource value: 0x7f050004
			public const int textView5 = 2131034116;
			
			// aapt resource value: 0x7f050006
			public const int textView6 = 2131034118;
			
			// aapt resource value: 0x7f05001c
			public const int textWelcome = 2131034140;
			
			// aapt resource value: 0x7f050062
			public const int tvRow10Col1 = 2131034210;
			
			// aapt resource value: 0x7f050063
			public const int tvRow10Col2 = 2131034211;
			
			// aapt resource value: 0x7f050064
			public const int tvRow11Col1 = 2131034212;
			
			// aapt resource value: 0x7f050065
			public const int tvRow11Col2 = 2131034213;
			
			// aapt resource value: 0x7f050066
			public const int tvRow12Col1 = 2131034214;
			
			// aapt resource value: 0x7f050067
			public const int tvRow12Col2 = 2131034215;
			
			// aapt resource value: 0x7f050068
			public const int tvRow13Col1 = 2131034216;
			
			// aapt resource value: 0x7f050069
			public const int tvRow13Col2 = 2131034217;
			
			// aapt resource value: 0x7f05006a
			public const int tvRow14Col1 = 2131034218;
			
			// aapt resource value: 0x7f05006b
			public const int tvRow14Col2 = 2131034219;
			
			// aapt resource value: 0x7f05006c
			public const int tvRow15Col1 = 2131034220;
			
			// aapt resource value: 0x7f05006d
			public const int tvRow15Col2 = 2131034221;
			
			// aapt resource value: 0x7f050050
			public const int tvRow1Col1 = 2131034192;
			
			// aapt resource value: 0x7f050051
			public const int tvRow1Col2 = 2131034193;
			
			// aapt resource value: 0x7f050052
			public const int tvRow2Col1 = 2131034194;
			
			// aapt resource value: 0x7f050053
			public const int tvRow2Col2 = 2131034195;
			
			// aapt resource value: 0x7f050054
			public const int tvRow3Col1 = 2131034196;
			
			// aapt resource value: 0x7f050055
			public const int tvRow3Col2 = 2131034197;
			
			// aapt resource value: 0x7f050056
			public const int tvRow4Col1 = 2131034198;
			
			// aapt resource value: 0x7f050057
			public const int tvRow4Col2 = 2131034199;
			
			// aapt resource value: 0x7f050058
			public const int tvRow5Col1 = 2131034200;
			
			// aapt resource value: 0x7f050059
			public const int tvRow5Col2 = 2131034201;
			
			// aapt resource value: 0x7f05005a
			public const int tvRow6Col1 = 2131034202;
			
			// aapt resource value: 0x7f05005b
			public const int tvRow6Col2 = 2131034203;
			
			// aapt resource value: 0x7f05005c
			public const int tvRow7Col1 = 2131034204;
			
			// aapt resource value: 0x7f05005d
			public const int tvRow7Col2 = 2131034205;
			
			// aapt resource value: 0x7f05005e
			public const int tvRow8Col1 = 2131034206;
			
			// aapt resource value: 0x7f05005f
			public const int tvRow8Col2 = 2131034207;
			
			// aapt resource value: 0x7f050060
			public const int tvRow9Col1 = 2131034208;
			
			// aapt resource value: 0x7f050061
			public const int tvRow9Col2 = 2131034209;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public partial class Layout
		{
			
			// aapt resource value: 0x7f030000
			public const int aboutApp = 2130903040;
			
			// aapt resource value: 0x7f030003
			public const int AboutApp = 2130903043;
			
			// aapt resource value: 0x7f030001
			public const int feedback = 2130903041;
			
			// aapt resource value: 0x7f030004
			public const int GetFeedbackLayout = 2130903044;
			
			// aapt resource value: 0x7f030002
			public const int Main = 2130903042;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public partial class String
		{
			
			// aapt resource value: 0x7f040001
			public const int ApplicationName = 2130968577;
			
			// aapt resource value: 0x7f040000
			public const int Hello = 2130968576;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
	}
}
#pragma warning restore 1591
