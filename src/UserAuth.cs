/*
 * Wraps NCMBUser login, sign-up and logout and remembers the current player's id; the name changes
 * only inside success callbacks, so currentPlayer returns the previous value, null at first, until
 * the asynchronous call completes.
 */
using UnityEngine;
using NCMB;

public class UserAuth : MonoBehaviour {
	string currentPlayerName;

	// 既存ユーザー情報でログイン
	public void logIn(string id, string pw) {
		NCMBUser.LogInAsync (id, pw, (NCMBException e) => {
			if (e == null) {
				currentPlayerName = id;
			}
		});
	}
	
	// 新規にユーザー登録して、ログイン状態にする
	public void signUp(string id, string mail, string pw) {
		NCMBUser user = new NCMBUser();
		user.UserName = id;
		user.Email = mail;
		user.Password = pw;
		user.SignUpAsync((NCMBException e)=>{
			if(e == null){
				currentPlayerName = id;
			}
		});
	}
	
	// ログアウト
	public void logOut(){
		NCMBUser.LogOutAsync ((NCMBException e) => {
			if( e == null){
				currentPlayerName = null;
			}
		});
	}
	
	// 現在ログインしているプレイヤー
	public string currentPlayer() {
		return currentPlayerName;
	}
}
