/*
 * Spawns coins ahead of the player: every 250 units of forward travel it copies the coin prefab,
 * picks a lane and, with probability kobanrate, places the copy 875 units past the previous spawn
 * point.
 */
using UnityEngine;

public class KobanGenerator : MonoBehaviour
{
    //プレハブ埋め込む為の箇所
    public GameObject kobanPrefab;
    //プレイヤーとの位置関係を比較するために使う
    public GameObject player;

    //プレイヤーに近づいたときに作り出されるための箇所
    float geneflag;
    float pregeneflag;
    float posx;
    float rangex;
    float speedj;
    float between;
    float kobanrate;
    float kobanrand;

    // Use this for initialization
    void Start()
    {
        geneflag = 0f;
        pregeneflag = 0f;
        kobanrate = 0.7f;
    }

    // Update is called once per frame
    void Update()
    {
        geneflag = player.transform.position.z;
        speedj = player.GetComponent<Rigidbody>().velocity.z * 2f;

        between = 250f;

        //現在のプレイヤーの位置が、過去に作った位置より250ｍ進んだら
        if (geneflag - pregeneflag > between)
        {
            //プレハブをコピーして、前回の位置から875先の場所に生成する。
            GameObject obj = Instantiate(kobanPrefab);

            // Values below -0.5 give x -5, values above 0.5 give x 5, and the middle half keeps
            // the centre lane at 0.
            rangex = Random.Range(-1.0f, 1.0f);

            posx = 0f;

            if (rangex < -0.5f)
            {
                posx = -5f;
            }
            else if (rangex > 0.5f)
            {
                posx = 5f;
            }

            kobanrand = Random.Range(0f, 1f);

            // The copy exists before this roll, so on the other 30% it keeps the prefab's own
            // position.
            if (kobanrand < kobanrate)
            {
                obj.transform.position = new Vector3(posx, 1f, pregeneflag + 875f);

            }

            // Stores the current z, not the old value plus 250, so the next spawn is measured from
            // here.
            pregeneflag = geneflag;

        }
    }
}
