/*
 * Stores the load limits, the anchor flag, the mounting direction and the connector flag of a
 * profile mounting system, on top of the base mounting-system item. The copy constructor, Clone,
 * CopyValuesTo and CopyValuesFrom all move this class's fields through the private CopyFieldsTo.
 * GetObjectData writes every field under its own name after the base data. The deserializing
 * constructor reads back only the entries that the stream's inferred version contains, and leaves
 * any other field at its default.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Attributes;
using Brivelin.CyUtil.Serialization;
using Brivelin.PlugIns.SolarPlants.Modules;

namespace Brivelin.PlugIns.SolarPlants.Plants {

	/// <summary>
	/// プロファイルのマウンタの設定情報
	/// </summary>
	[Serializable]
	[ClassVersion(5)]
	public class MountingProfileItem : MountingSystemItem, ICopyable<MountingProfileItem> {

		/// <summary>
		/// 風荷重
		/// </summary>
		private double maxWindload;
		
		/// <summary>
		/// 雪荷重
		/// </summary>
		private double maxSnowLoad;

		/// <summary>
		/// アンカーを持っているかどうか
		/// </summary>
		private bool hasAnchors;

		/// <summary>
		/// 取り付け方向
		/// </summary>
		private MountingDirection mountingDirection;

		/// <summary>
		/// クロスコネクタが建物の積載量を
		/// アップさせるかどうかのフラグ
		/// </summary>
		private bool connectorsChangeStatics;

		/// <summary>
		/// 風荷重(NGP)
		/// </summary>
		private double maxWindloadNGP;

		/// <summary>
		/// 雪荷重(NGP)
		/// </summary>
		private double maxSnowLoadNGP;

		/// <summary>
		/// 雪荷重(NGP 水平制限)
		/// </summary>
		private double maxSnowLoadNGPHW;

		/// <summary>
		/// ClassVersion
		/// </summary>
		private const int ClassVersion = 5;

		/// <summary>
		/// デフォルトのコンストラクタ
		/// </summary>
		/// <param name="identifier"></param>
		public MountingProfileItem(string identifier) : base(identifier) {
		}

		/// <summary>
		/// コピーコンストラクタ
		/// </summary>
		/// <param name="source"></param>
		public MountingProfileItem(MountingProfileItem source) : base(source) {
			// The base constructor handles the base state, so only this class's eight fields are
			// copied here.
			source.CopyFieldsTo(this);
		}

		/// <summary>
		/// デシリアライズのコンストラクタ
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected MountingProfileItem(SerializationInfo info, StreamingContext context) : base(info, context) {
			// A failed read, such as a missing maxSnowLoad entry, is logged and swallowed. Fields
			// read before the failure keep their values, the rest stay at their defaults, and
			// construction still completes.
			try {
				maxSnowLoad = info.GetDouble("maxSnowLoad");
				maxWindload = info.GetDouble("maxWindload");
				// The version is inferred from the entries present in the stream, so the branches
				// below follow the version that wrote it.
				int currentClassVersion = HasEntry(info, "maxWindloadNGP") ? 5 : HasEntry(info, "connectorsChangeStatics") ? 4 : HasEntry(info, "mountingDirection") ? 3 : HasEntry(info, "hasAnchors") ? 2 : 1;
				// Example: a stream with hasAnchors and mountingDirection but no
				// connectorsChangeStatics gives version 3. Both of those fields are read,
				// connectorsChangeStatics stays false and the three NGP loads stay 0.
				if (currentClassVersion > 1) {
					hasAnchors = info.GetBoolean("hasAnchors");
				}
				if (currentClassVersion > 2) {
					// GetObjectData stores the direction as an int, so it is cast back here.
					mountingDirection = (MountingDirection) info.GetInt32("mountingDirection");
				} else {
					// Streams below version 3 carry no direction, so the value combines Vertical
					// and Horizontal.
					mountingDirection = MountingDirection.Vertical | MountingDirection.Horizontal;
				}
				if (currentClassVersion > 3) {
					connectorsChangeStatics = info.GetBoolean("connectorsChangeStatics");
				}
				// The three NGP limits exist only in version 5 streams; older ones leave them at
				// 0.
				if (currentClassVersion > 4) {
					maxWindloadNGP = info.GetDouble("maxWindloadNGP");
					maxSnowLoadNGP = info.GetDouble("maxSnowLoadNGP");
					maxSnowLoadNGPHW = info.GetDouble("maxSnowLoadNGPHW");
				}
			} catch (Exception ex) {
				Logging.Log(this, ex.Message);
			}
		}

		/// <summary>
		/// 指定した名前のエントリが存在するかどうか
		/// </summary>
		private static bool HasEntry(SerializationInfo info, string name) {
			// Scans every entry linearly with an exact, case-sensitive name match; the constructor
			// may call this up to four times per object.
			foreach (SerializationEntry entry in info) {
				if (entry.Name == name) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 最大積雪荷重
		/// </summary>
		public double MaxSnowLoad {
			get {
				return maxSnowLoad;
			}
			set {
				maxSnowLoad = value;
			}
		}

		/// <summary>
		/// 最大風荷重
		/// </summary>
		public double MaxWindload {
			get {
				return maxWindload;
			}
			set {
				maxWindload = value;
			}
		}

		/// <summary>
		/// 最大積雪荷重(NGP)
		/// </summary>
		public double MaxSnowLoadNGP {
			get {
				return maxSnowLoadNGP;
			}
			set {
				maxSnowLoadNGP = value;
			}
		}

		/// <summary>
		/// 最大風荷重(NGP)
		/// </summary>
		public double MaxWindLoadNGP {
			get {
				return maxWindloadNGP;
			}
			set {
				maxWindloadNGP = value;
			}
		}

		/// <summary>
		/// 最大積雪荷重(NGP 水平制限)
		/// </summary>
		public double MaxSnowLoadNGPHW {
			get {
				return maxSnowLoadNGPHW;
			}
			set {
				maxSnowLoadNGPHW = value;
			}
		}

		/// <summary>
		/// アンカーを持つかどうか
		/// </summary>
		public bool HasAnchors {
			get {
				return hasAnchors;
			}
			set {
				hasAnchors = value;
			}
		}

		/// <summary>
		/// 取り付け方向
		/// </summary>
		public MountingDirection MountingDirection {
			get {
				return mountingDirection;
			}
			set {
				mountingDirection = value;
			}
		}

		/// <summary>
		/// クロスコネクタが建物の積載量を
		/// アップさせるかどうかのフラグ
		/// </summary>
		public bool ConnectorsChangeStatics {
			get {
				return connectorsChangeStatics;
			}
			set {
				connectorsChangeStatics = value;
			}
		}

		/// <summary>
		/// このインスタンスの値を指定したインスタンスにコピーする
		/// </summary>
		/// <param name="destination">コピー先のインスタンス</param>
		public void CopyValuesTo(MountingProfileItem destination) {
			// A null destination throws; copying onto the same instance does nothing.
			if (destination == null) {
				throw new BaseArgumentNullException("destination");
			}
			if (destination == this) {
				return;
			}
			// This class's fields are copied first, then the base values.
			CopyFieldsTo(destination);
			base.CopyValuesTo(destination);
		}

		/// <summary>
		/// このインスタンスに指定したインスタンスの値をコピーする
		/// </summary>
		/// <param name="source">コピー元のインスタンス</param>
		public void CopyValuesFrom(MountingProfileItem source) {
			if (source == null) {
				throw new BaseArgumentNullException("source");
			}
			if (source == this) {
				return;
			}
			// Delegates to the source's CopyValuesTo, so both directions share one path, including
			// the base copy.
			source.CopyValuesTo(this);
		}

		/// <summary>
		/// インスタンスを複製する
		/// </summary>
		/// <returns>複製されたインスタンス</returns>
		public override object Clone() {
			// Goes through the copy constructor, so the clone gets the base state and all eight
			// fields of this class.
			return new MountingProfileItem(this);
		}

		/// <summary>
		/// プロパティをコピーするメソッド
		/// </summary>
		/// <param name="destination"></param>
		private void CopyFieldsTo(MountingProfileItem destination) {
			// Any new field must be added here, in GetObjectData and in the deserializing
			// constructor, or copies and reloaded objects will silently drop it.
			destination.maxWindload = maxWindload;
			destination.maxSnowLoad = maxSnowLoad;
			destination.hasAnchors = hasAnchors;
			destination.mountingDirection = mountingDirection;
			destination.connectorsChangeStatics = connectorsChangeStatics;
			destination.maxSnowLoadNGP = maxSnowLoadNGP;
			destination.maxSnowLoadNGPHW = maxSnowLoadNGPHW;
			destination.maxWindloadNGP = maxWindloadNGP;
		}

		/// <inheritdoc />
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			// Base data is written first. Every entry is always written, so a new stream is read
			// back as version 5; these names must match the strings read and checked in the
			// deserializing constructor.
			base.GetObjectData(info, context);
			info.AddValue("maxWindload", maxWindload);
			info.AddValue("maxSnowLoad", maxSnowLoad);
			info.AddValue("hasAnchors", hasAnchors);
			info.AddValue("mountingDirection", (int) mountingDirection);
			info.AddValue("connectorsChangeStatics", connectorsChangeStatics);
			info.AddValue("maxWindloadNGP", maxWindloadNGP);
			info.AddValue("maxSnowLoadNGP", maxSnowLoadNGP);
			info.AddValue("maxSnowLoadNGPHW", maxSnowLoadNGPHW);
		}
	}
}
