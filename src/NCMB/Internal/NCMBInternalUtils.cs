using System.Collections.Generic;

namespace NCMB.Internal {
	/// <summary>
	/// フィールドオペレーションインターフェース
	/// Set Add Remove Increment等の型が共通で使われるインターフェースをまとめた物
	/// In addition to being used NCMBObject.Add property (object, key)
	/// By specifying the INCMBFieldOperation becomes NCMBObject.Remove(object, INCMBFieldOperation)
	/// </summary>
	internal interface INCMBFieldOperation {
		/// <summary>
		/// ネットワークに送信する形にフィールドオペレーションを変換する
		/// Converts the field operation to the form to be sent to the network
		/// </summary>
		/// <returns>変換済みのフィールドオペレーション</returns>
		object Encode();

		/// <summary>
		/// 前回送信時(前回の変更時)のフィールドオペレーションとマージする
		/// Merges with the field operation at the time of the previous transmission (at the time of the previous change)
		/// </summary>
		/// <returns>マージ済みのフィールドオペレーション</returns>
		/// <param name="previous">前回送信時のフィールドオペレーション</param>
		INCMBFieldOperation MergeWithPrevious(INCMBFieldOperation previous);

		/// <summary>
		/// フィールドオペレーションの実行結果を取得する
		/// ex)oldValueに対して2を加えたものをvalueとして返す
		/// Gets the execution result of the field operation
		/// ex) Returns oldValue plus 2 as value
		/// </summary>
		/// <returns>フィールドオペレーションの実行結果</returns>
		/// <param name="oldValue">対象フィールドの変更前の値</param>
		/// <param name="obj">対象フィールドが属しているオブジェクト</param>
		/// <param name="key">対象フィールドのキー</param>
		object Apply(object oldValue, NCMBObject obj, string key);
	}
	/// <summary>
	/// HTTP methods used for requests to the backend.
	/// </summary>
	internal enum ConnectType {
		GET,
		POST,
		PUT,
		DELETE,
	}
}
