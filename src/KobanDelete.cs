using UnityEngine;

//コインの処理をするスクリプト
public class KobanDelete : MonoBehaviour
{
    //コインのモデルをセットする変数
    public GameObject kobanObj;
    //y軸の回転角度
    float roty;

    // Use this for initialization
    void Start()
    {
        roty = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        //回転してるように見せる
        kobanObj.transform.localEulerAngles = new Vector3(0, this.roty, 0);
        // Adds 3 degrees per frame, so the spin speed follows the frame rate.
        roty += 3;

        //カメラのポジションが指定したポジションになったら
        if (transform.position.z < Camera.main.transform.position.z - 100 )
        {
            //オブジェクトを削除
            Destroy(this.gameObject);
        }
    }

    //衝突時の処理
    void OnTriggerEnter(Collider other)
    {
        //衝突したオブジェクトのタグがCubeだったら
        if (other.gameObject.tag == "Cube")
        {
            //サウンド再生
            GetComponent<AudioSource>().Play();

            //エフェクト再生
            GameObject.Find("Effect01").GetComponent<ParticleSystem>().Play();

            //自身のスケールを0にする
            transform.localScale = new Vector3(0, 0, 0);

            //自身のコライダーを非アクティブにする
            GetComponent<BoxCollider>().enabled = false;

            // The coin is hidden and its collider disabled instead of being destroyed. This lets
            // its own sound keep playing and stops a second trigger from scoring it. Update
            // destroys it once it is 100 units behind the camera.
            GameDirector.KpointPlus();
        }
    }
}
