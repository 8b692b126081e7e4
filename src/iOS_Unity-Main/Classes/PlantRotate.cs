/*
 * Moves this object, in practice the main camera, in an orbit around the world origin, where the
 * plant models are spawned. A one-finger drag changes the orbit angles, and a two-finger pinch
 * changes the orbit radius. While no object tagged "Player" is known, Update looks for one each
 * frame. SetNullPlant forces that search again after a model swap.
 */
using UnityEngine;

public class PlantRotate : MonoBehaviour
{

    /// <summary>
    /// speed turns pixels of drag into degrees of orbit; zoomSpeed turns the change in finger
    /// spread into distance.
    /// </summary>
    public float speed = 0.3f;
    public float zoomSpeed = 0.08f;

    Vector2 nowPos;
    Vector2 prePos;
    Vector2 deltaPos;

    /// <summary>
    /// The second set holds the right-hand finger during a pinch; the first set holds the left-hand
    /// finger.
    /// </summary>
    Vector2 nowPos2;
    Vector2 prePos2;
    Vector2 deltaPos2;

    /// <summary>
    /// Orbit radius. SetPlant takes it from the current distance; after that, pinching changes it
    /// only within 10 to 20.
    /// </summary>
    public float dist;
    float horizontal; // camera rotation
    float vertical;

    public GameObject flower;

    // Use this for initialization
    void Start()
    {
     

    }

    // Update is called once per frame
    void Update()
    {
        // Until a plant is found, the camera neither moves nor reacts to touch.
        if (flower == null)
        {
            SetPlant();
            if (flower == null)
            {
                return;
            }
        }

        if (Input.touchCount == 1)
        {
            // タッチ検出
            Touch t = Input.GetTouch(0);
            // Every position stored is position minus deltaPosition, the finger's spot in the
            // previous frame. Using the same offset everywhere keeps the differences consistent.
            if (t.phase == TouchPhase.Began)
            {
                // 指が触れた位置を記録
                prePos = t.position - t.deltaPosition;
            }
            else if (t.phase == TouchPhase.Moved)
            {
                // 指が移動している間の位置を記録
                nowPos = t.position - t.deltaPosition;

                // 指の移動量を計算
                deltaPos = (nowPos - prePos) * speed;

                // 移動量だけPlantを回転                              
                horizontal += deltaPos.x;
                vertical += deltaPos.y;

                NewSetCameraPosition();

                // Carrying the position forward makes each Moved frame add only the new movement.
                prePos = nowPos;
            }
        }
        else if (Input.touchCount == 2) // ピンチイン or ピンチアウト
        {
            Touch t1 = Input.GetTouch(0);
            Touch t2 = Input.GetTouch(1);

            // ピンチイン or ピンチアウトの判定開始時の座標
            if (t1.phase == TouchPhase.Began || t2.phase == TouchPhase.Began)
            {
                // x座標が小さい方を1つ目の座標とする
                if (t1.position.x < t2.position.x)
                {
                    // Storing the left finger first means prePos - prePos2 always has a negative
                    // x, so the sign test below stays stable.
                    prePos = t1.position - t1.deltaPosition;
                    prePos2 = t2.position - t2.deltaPosition;
                }
                else
                {
                    prePos = t2.position - t2.deltaPosition;
                    prePos2 = t1.position - t1.deltaPosition;
                }

            }
            // ピンチイン or ピンチアウトの判定終了時の座標
            else if (t1.phase == TouchPhase.Ended || t1.phase == TouchPhase.Canceled)
            {
                // When one finger lifts, the remaining finger becomes prePos, so a one-finger drag
                // can continue without a jump.
                prePos = t2.position - t2.deltaPosition;

            }
            else if (t2.phase == TouchPhase.Ended || t2.phase == TouchPhase.Canceled)
            {
                prePos = t1.position - t1.deltaPosition;
            }
            // ピンチイン or ピンチアウトの判定中の座標
            else if (t1.phase == TouchPhase.Moved || t2.phase == TouchPhase.Moved)
            {
                // x座標が小さい方を1つ目の座標とする
                if (t1.position.x < t2.position.x)
                {
                    nowPos = t1.position - t1.deltaPosition;
                    nowPos2 = t2.position - t2.deltaPosition;
                }
                else
                {
                    nowPos = t2.position - t2.deltaPosition;
                    nowPos2 = t1.position - t1.deltaPosition;
                }

                // 検知の開始時(fromPos)から終了時(toPos)までの距離を求める
                deltaPos = prePos - prePos2;
                deltaPos2 = nowPos - nowPos2;

                // ピンチインかピンチアウトかを判定
                Vector2 deltaPos_dif = (deltaPos2 - deltaPos) * zoomSpeed;

                // Spreading the fingers makes the separation's x more negative, so dist shrinks.
                // For example, fingers at 100 and 300 move to 90 and 310: -220 - (-200) = -20,
                // times 0.08 gives 1.6 off dist.
                if (deltaPos_dif.x > 0)
                {
                    // ズームイン
                    SetValueWithRange(ref dist, deltaPos_dif.magnitude, 10, 20);
                }
                else
                {
                    // ズームアウト
                    SetValueWithRange(ref dist, deltaPos_dif.magnitude*-1, 10, 20);
                }

               
                NewSetCameraPosition();

                // 現在の座標を一つ前の座標に移す
                if (t1.position.x < t2.position.x)
                {
                    prePos = t1.position - t1.deltaPosition;
                    prePos2 = t2.position - t2.deltaPosition;
                }
                else
                {
                    prePos = t2.position - t2.deltaPosition;
                    prePos2 = t1.position - t1.deltaPosition;
                }
            }
        }
    }

    void SetNullPlant()
    {
        flower = null;
    }
    /// <summary>
    /// Each newly found plant starts from the same view: azimuth 0, elevation 25, and the radius
    /// the camera already has. The camera is repositioned at once.
    /// </summary>
    void SetPlant()
    {
        flower = GameObject.FindWithTag("Player");
        if (flower == null)
        {
            return;
        }
        horizontal = 0;
        vertical = 25;
        dist = ( transform.position-flower.transform.position ).magnitude;
        NewSetCameraPosition();
    }

    /// <summary>
    /// Spherical coordinates with horizontal as azimuth and vertical as elevation. For example,
    /// dist 10 and angles 0 and 25 give about (0, 4.23, -9.06).
    /// </summary>
    void NewSetCameraPosition()
    {
        Vector3 v = new Vector3();
        v.x = dist * Mathf.Sin(horizontal * Mathf.Deg2Rad) * Mathf.Cos(vertical * Mathf.Deg2Rad);
        v.y = dist * Mathf.Sin(vertical * Mathf.Deg2Rad);
        v.z = dist * Mathf.Cos(vertical * Mathf.Deg2Rad) * Mathf.Cos(horizontal * Mathf.Deg2Rad) * -1;
        this.transform.SetPositionAndRotation(v, GetNewCameraRotation());
    }


    /// <summary>
    /// Pitch vertical and yaw -horizontal point the camera's forward axis exactly back at the
    /// origin for any position from NewSetCameraPosition.
    /// </summary>
    private Quaternion GetNewCameraRotation()
    {
        Quaternion r = Quaternion.identity;
        r.eulerAngles = new Vector3(vertical, horizontal*-1, 0);
        return r;
    }


    /// <summary>
    /// Clamps when the sum leaves the range. With value 19.5 and delta 1.6, the sum 21.1 becomes
    /// 20; with value 11 and delta -2, the sum 9 becomes 10. Returns the stored value.
    /// </summary>
    private float SetValueWithRange(ref float value, float delta, float min, float max)
    {
        if (value + delta > max)
        {
            value = max;
        }
        else if (value + delta < min)
        {
            value = min;
        }
        else if (value <= max && value >= min)
        {
            value = value + delta;
        }
        else if (value > max && delta > 0)
        {
            value = max;
        }
        else if (value < min && delta < 0)
        {
            value = min;
        }

        return value;
    }


}
