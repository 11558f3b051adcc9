using UnityEngine;

//pointを指定座標系に変換するクラス
public class PointToGps : SingletonMonoBehaviour<PointToGps>
{
	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}


	//変換する関数
	//地図Quadが緯度 -90への[+Y]軸上にある
	//X軸とZ軸からY軸を回転させて経度を求める　（XZ軸が地表と言う事になります）
	//X軸とZ軸からの拡張値とY軸より緯度(高度)を求める
	//引数はquad座標の頂点位置
	public Vector2 GetLatitudeLongitude(Vector3 point) 
	{
		
		// Distance from the Y axis, as seen in the XZ plane.
		float xz = Mathf.Sqrt((point.z * point.z) + (point.x * point.x)); //X軸とZ軸からの拡張値
		// The angle above the XZ plane, from -90 to 90 degrees in radians.
		float radY = Mathf.Atan2(point.y, xz); //角度を求める Y軸が正面のため[XZ,Y]で入力している

		// 57.29578 is 180/π; for example, a point on the +Y axis gives 90.
		float latitude = Mathf.Rad2Deg * radY; //ラジアンから度数法に変換　（-90度から 90度に変換される）

		//緯度が求まりました

		//次は経度を求める
		float radXZ = Mathf.Atan2(point.z, point.x); //角度を求める[XZ,Y]の順番

		float longitude = Mathf.Rad2Deg * radXZ; //ラジアンから度数法に変換（-180度から180度）

		// x holds longitude and y holds latitude.
		return new Vector2(longitude, latitude);

	}
	

}
