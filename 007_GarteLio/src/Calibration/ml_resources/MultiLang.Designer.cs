namespace Calibration.ml_resources
{
    using global::System;
    using global::System.Collections.Concurrent;
    using global::System.ComponentModel;
    using global::System.Diagnostics;
    using global::System.Globalization;
    using global::System.IO;
    using global::System.Threading;

	/// <summary>
	///   リソースへアクセスするための、厳密に型指定されたリソース クラスなど
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	public class MultiLang {
		
		private static global::System.Resources.ResourceManager resourceMan;
		
		private static global::System.Globalization.CultureInfo resourceCulture;
		
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal MultiLang() {
		}
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static global::System.Resources.ResourceManager ResourceManager {
			get	{
                return null;
                    }
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static global::System.Globalization.CultureInfo Culture {
			get	{
                return null;
                    }
			set	{
                    }
        }
		
		public static string _1 {
			get {
				return null;
            }
        }
		
		public static string _10 {
			get {
				return null;
            }
        }
		
		public static string _100 {
			get {
				return null;
            }
        }
		
		public static string _101 {
			get {
				return null;
            }
        }
		
		public static string _102 {
			get {
				return null;
            }
        }
		
		public static string _103 {
			get {
				return null;
            }
        }
		
		public static string _104 {
			get {
				return null;
            }
        }
		
		public static string _105 {
			get {
				return null;
            }
        }
		
		public static string _106 {
			get {
				return null;
            }
        }
		
		public static string _107 {
			get {
				return null;
            }
        }
		
		public static string _108 {
			get {
				return null;
            }
        }
		
		public static string _109 {
			get {
				return null;
            }
        }
		
		public static string _11 {
			get {
				return null;
            }
        }
		
		public static string _110 {
			get {
				return null;
            }
        }
		
		public static string _111 {
			get {
				return null;
            }
        }
		
		public static string _112 {
			get {
				return null;
            }
        }
		
		public static string _113 {
			get {
				return null;
            }
        }
		
		public static string _114 {
			get {
				return null;
            }
        }
		
		public static string _115 {
			get {
				return null;
            }
        }
		
		public static string _116 {
			get {
				return null;
            }
        }
		
		public static string _117 {
			get {
				return null;
            }
        }
		
		public static string _118 {
			get {
				return null;
            }
        }
		
		public static string _119 {
			get {
				return null;
            }
        }
		
		public static string _12 {
			get {
				return null;
            }
        }
		
		public static string _120 {
			get {
				return null;
            }
        }
		
		public static string _121 {
			get {
				return null;
            }
        }
		
		public static string _122 {
			get {
				return null;
            }
        }
		
		public static string _123 {
			get {
				return null;
            }
        }
		
		public static string _124 {
			get {
				return null;
            }
        }
		
		public static string _125 {
			get {
				return null;
            }
        }
		
		public static string _126 {
			get {
				return null;
            }
        }
		
		public static string _127 {
			get {
				return null;
            }
        }
		
		public static string _128 {
			get {
				return null;
            }
        }
		
		public static string _129 {
			get {
				return null;
            }
        }
		
		public static string _13 {
			get {
				return null;
            }
        }
		
		public static string _130 {
			get {
				return null;
            }
        }
		
		public static string _131 {
			get {
				return null;
            }
        }
		
		public static string _132 {
			get {
				return null;
            }
        }
		
		public static string _133 {
			get {
				return null;
            }
        }
		
		public static string _134 {
			get {
				return null;
            }
        }
		
		public static string _135 {
			get {
				return null;
            }
        }
		
		public static string _136 {
			get {
				return null;
            }
        }
		
		public static string _137 {
			get {
				return null;
            }
        }
		
		public static string _138 {
			get {
				return null;
            }
        }
		
		public static string _139 {
			get {
				return null;
            }
        }
		
		public static string _14 {
			get {
				return null;
            }
        }
		
		public static string _140 {
			get {
				return null;
            }
        }
		
		public static string _141 {
			get {
				return null;
            }
        }
		
		public static string _142 {
			get {
				return null;
            }
        }
		
		public static string _143 {
			get {
				return null;
            }
        }
		
		public static string _144 {
			get {
				return null;
            }
        }
		
		public static string _145 {
			get {
				return null;
            }
        }
		
		public static string _146 {
			get {
				return null;
            }
        }
		
		public static string _147 {
			get {
				return null;
            }
        }
		
		public static string _148 {
			get {
				return null;
            }
        }
		
		public static string _149 {
			get {
				return null;
            }
        }
		
		public static string _15 {
			get {
				return null;
            }
        }
		
		public static string _150 {
			get {
				return null;
            }
        }
		
		public static string _151 {
			get {
				return null;
            }
        }
		
		public static string _152 {
			get {
				return null;
            }
        }
		
		public static string _153 {
			get {
				return null;
            }
        }
		
		public static string _154 {
			get {
				return null;
            }
        }
		
		public static string _155 {
			get {
				return null;
            }
        }
		
		public static string _156 {
			get {
				return null;
            }
        }
		
		public static string _157 {
			get {
				return null;
            }
        }
		
		public static string _158 {
			get {
				return null;
            }
        }
		
		public static string _159 {
			get {
				return null;
            }
        }
		
		public static string _16 {
			get {
				return null;
            }
        }
		
		public static string _160 {
			get {
				return null;
            }
        }
		
		public static string _161 {
			get {
				return null;
            }
        }
		
		public static string _162 {
			get {
				return null;
            }
        }
		
		public static string _163 {
			get {
				return null;
            }
        }
		
		public static string _164 {
			get {
				return null;
            }
        }
		
		public static string _165 {
			get {
				return null;
            }
        }
		
		public static string _166 {
			get {
				return null;
            }
        }
		
		public static string _167 {
			get {
				return null;
            }
        }
		
		public static string _168 {
			get {
				return null;
            }
        }
		
		public static string _169 {
			get {
				return null;
            }
        }
		
		public static string _17 {
			get {
				return null;
            }
        }
		
		public static string _170 {
			get {
				return null;
            }
        }
		
		public static string _171 {
			get {
				return null;
            }
        }
		
		public static string _172 {
			get {
				return null;
            }
        }
		
		public static string _173 {
			get {
				return null;
            }
        }
		
		public static string _174 {
			get {
				return null;
            }
        }
		
		public static string _175 {
			get {
				return null;
            }
        }
		
		public static string _176 {
			get {
				return null;
            }
        }
		
		public static string _177 {
			get {
				return null;
            }
        }
		
		public static string _178 {
			get {
				return null;
            }
        }
		
		public static string _179 {
			get {
				return null;
            }
        }
		
		public static string _18 {
			get {
				return null;
            }
        }
		
		public static string _180 {
			get {
				return null;
            }
        }
		
		public static string _181 {
			get {
				return null;
            }
        }
		
		public static string _182 {
			get {
				return null;
            }
        }
		
		public static string _183 {
			get {
				return null;
            }
        }
		
		public static string _184 {
			get {
				return null;
            }
        }
		
		public static string _185 {
			get {
				return null;
            }
        }
		
		public static string _186 {
			get {
				return null;
            }
        }
		
		public static string _187 {
			get {
				return null;
            }
        }
		
		public static string _188 {
			get {
				return null;
            }
        }
		
		public static string _189 {
			get {
				return null;
            }
        }
		
		public static string _19 {
			get {
				return null;
            }
        }
		
		public static string _190 {
			get {
				return null;
            }
        }
		
		public static string _191 {
			get {
				return null;
            }
        }
		
		public static string _192 {
			get {
				return null;
            }
        }
		
		public static string _193 {
			get {
				return null;
            }
        }
		
		public static string _194 {
			get {
				return null;
            }
        }
		
		public static string _195 {
			get {
				return null;
            }
        }
		
		public static string _196 {
			get {
				return null;
            }
        }
		
		public static string _197 {
			get {
				return null;
            }
        }
		
		public static string _198 {
			get {
				return null;
            }
        }
		
		public static string _199 {
			get {
				return null;
            }
        }
		
		public static string _2 {
			get {
				return null;
            }
        }
		
		public static string _20 {
			get {
				return null;
            }
        }
		
		public static string _200 {
			get {
				return null;
            }
        }
		
		public static string _201 {
			get {
				return null;
            }
        }
		
		public static string _202 {
			get {
				return null;
            }
        }
		
		public static string _203 {
			get {
				return null;
            }
        }
		
		public static string _204 {
			get {
				return null;
            }
        }
		
		public static string _205 {
			get {
				return null;
            }
        }
		
		public static string _206 {
			get {
				return null;
            }
        }
		
		public static string _207 {
			get {
				return null;
            }
        }
		
		public static string _208 {
			get {
				return null;
            }
        }
		
		public static string _209 {
			get {
				return null;
            }
        }
		
		public static string _21 {
			get {
				return null;
            }
        }
		
		public static string _210 {
			get {
				return null;
            }
        }
		
		public static string _211 {
			get {
				return null;
            }
        }
		
		public static string _212 {
			get {
				return null;
            }
        }
		
		public static string _213 {
			get {
				return null;
            }
        }
		
		public static string _214 {
			get {
				return null;
            }
        }
		
		public static string _215 {
			get {
				return null;
            }
        }
		
		public static string _216 {
			get {
				return null;
            }
        }
		
		public static string _217 {
			get {
				return null;
            }
        }
		
		public static string _218 {
			get {
				return null;
            }
        }
		
		public static string _219 {
			get {
				return null;
            }
        }
		
		public static string _22 {
			get {
				return null;
            }
        }
		
		public static string _23 {
			get {
				return null;
            }
        }
		
		public static string _24 {
			get {
				return null;
            }
        }
		
		public static string _25 {
			get {
				return null;
            }
        }
		
		public static string _26 {
			get {
				return null;
            }
        }
		
		public static string _27 {
			get {
				return null;
            }
        }
		
		public static string _28 {
			get {
				return null;
            }
        }
		
		public static string _29 {
			get {
				return null;
            }
        }
		
		public static string _3 {
			get {
				return null;
            }
        }
		
		public static string _30 {
			get {
				return null;
            }
        }
		
		public static string _31 {
			get {
				return null;
            }
        }
		
		public static string _32 {
			get {
				return null;
            }
        }
		
		public static string _33 {
			get {
				return null;
            }
        }
		
		public static string _34 {
			get {
				return null;
            }
        }
		
		public static string _35 {
			get {
				return null;
            }
        }
		
		public static string _36 {
			get {
				return null;
            }
        }
		
		public static string _37 {
			get {
				return null;
            }
        }
		
		public static string _38 {
			get {
				return null;
            }
        }
		
		public static string _39 {
			get {
				return null;
            }
        }
		
		public static string _4 {
			get {
				return null;
            }
        }
		
		public static string _40 {
			get {
				return null;
            }
        }
		
		public static string _41 {
			get {
				return null;
            }
        }
		
		public static string _42 {
			get {
				return null;
            }
        }
		
		public static string _43 {
			get {
				return null;
            }
        }
		
		public static string _44 {
			get {
				return null;
            }
        }
		
		public static string _45 {
			get {
				return null;
            }
        }
		
		public static string _46 {
			get {
				return null;
            }
        }
		
		public static string _47 {
			get {
				return null;
            }
        }
		
		public static string _48 {
			get {
				return null;
            }
        }
		
		public static string _49 {
			get {
				return null;
            }
        }
		
		public static string _5 {
			get {
				return null;
            }
        }
		
		public static string _50 {
			get {
				return null;
            }
        }
		
		public static string _51 {
			get {
				return null;
            }
        }
		
		public static string _52 {
			get {
				return null;
            }
        }
		
		public static string _53 {
			get {
				return null;
            }
        }
		
		public static string _54 {
			get {
				return null;
            }
        }
		
		public static string _55 {
			get {
				return null;
            }
        }
		
		public static string _56 {
			get {
				return null;
            }
        }
		
		public static string _57 {
			get {
				return null;
            }
        }
		
		public static string _58 {
			get {
				return null;
            }
        }
		
		public static string _59 {
			get {
				return null;
            }
        }
		
		public static string _6 {
			get {
				return null;
            }
        }
		
		public static string _60 {
			get {
				return null;
            }
        }
		
		public static string _61 {
			get {
				return null;
            }
        }
		
		public static string _62 {
			get {
				return null;
            }
        }
		
		public static string _63 {
			get {
				return null;
            }
        }
		
		public static string _64 {
			get {
				return null;
            }
        }
		
		public static string _65 {
			get {
				return null;
            }
        }
		
		public static string _66 {
			get {
				return null;
            }
        }
		
		public static string _67 {
			get {
				return null;
            }
        }
		
		public static string _68 {
			get {
				return null;
            }
        }
		
		public static string _69 {
			get {
				return null;
            }
        }
		
		public static string _7 {
			get {
				return null;
            }
        }
		
		public static string _70 {
			get {
				return null;
            }
        }
		
		public static string _71 {
			get {
				return null;
            }
        }
		
		public static string _72 {
			get {
				return null;
            }
        }
		
		public static string _73 {
			get {
				return null;
            }
        }
		
		public static string _74 {
			get {
				return null;
            }
        }
		
		public static string _75 {
			get {
				return null;
            }
        }
		
		public static string _76 {
			get {
				return null;
            }
        }
		
		public static string _77 {
			get {
				return null;
            }
        }
		
		public static string _78 {
			get {
				return null;
            }
        }
		
		public static string _79 {
			get {
				return null;
            }
        }
		
		public static string _8 {
			get {
				return null;
            }
        }
		
		public static string _80 {
			get {
				return null;
            }
        }
		
		public static string _81 {
			get {
				return null;
            }
        }
		
		public static string _82 {
			get {
				return null;
            }
        }
		
		public static string _83 {
			get {
				return null;
            }
        }
		
		public static string _84 {
			get {
				return null;
            }
        }
		
		public static string _85 {
			get {
				return null;
            }
        }
		
		public static string _86 {
			get {
				return null;
            }
        }
		
		public static string _87 {
			get {
				return null;
            }
        }
		
		public static string _88 {
			get {
				return null;
            }
        }
		
		public static string _89 {
			get {
				return null;
            }
        }
		
		public static string _9 {
			get {
				return null;
            }
        }
		
		public static string _90 {
			get {
				return null;
            }
        }
		
		public static string _91 {
			get {
				return null;
            }
        }
		
		public static string _92 {
			get {
				return null;
            }
        }
		
		public static string _93 {
			get {
				return null;
            }
        }
		
		public static string _94 {
			get {
				return null;
            }
        }
		
		public static string _95 {
			get {
				return null;
            }
        }
		
		public static string _96 {
			get {
				return null;
            }
        }
		
		public static string _97 {
			get {
				return null;
            }
        }
		
		public static string _98 {
			get {
				return null;
            }
        }
		
		public static string _99 {
			get {
				return null;
            }
        }
    }
}
