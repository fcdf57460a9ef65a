/*
 * The hotspot is the texture's centre, found with integer division; for example, a texture 33
 * pixels wide gives 16.
 */
using UnityEngine;

public class Pointer : MonoBehaviour
{
    //マウスポインタを置き換えるカーソルのテクスチャ
    public Texture2D cursor;
    void Start()
    {
        //マウスポインタを置き換えるメソッド
        Cursor.SetCursor(
          cursor, //テクスチャ
          new Vector2(
            cursor.width / 2,
            cursor.height / 2),
          CursorMode.ForceSoftware); //設定タイプ
    }
    void Update()
    {

    }
}
