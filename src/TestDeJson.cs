/*
 * Exercises DeJson and iTween. Start serializes a two-element TestDeJsonListClass array, logs it,
 * and deserializes it back. Pressing P moves gameObject_Cube along a three-point iTween path over
 * five seconds while Update records its position every frame. When the tween completes, Stop ends
 * recording, and Update then draws the recorded trail every frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestDeJson : MonoBehaviour {

    public  class TestDeJsonListClass
    {
        public int id;
        public string name;
        public int quantity;
    }

    public class UserInfoData {
        public string token;
        public TestDeJsonListClass[] testDeJsonListClasses;
    }

    public GameObject gameObject_Cube;
    /// <summary>
    /// Holds one sample per frame, so the count follows the frame rate: five seconds at 60 fps
    /// gives about 300 points. The next P press clears it.
    /// </summary>
    List<Vector3> vector3List = new List<Vector3>();
    bool isSaveVector3s = false;
    bool isShowPath = false;


    void Start  () {
        TestSerializeAndDeserializeArrayClassJson();
    }

    void Update()
    {
        // GetKeyUp is true only on the frame the key is released, so holding P starts the tween
        // once.
        if (Input.GetKeyUp(KeyCode.P))
            TestITween();
        if(isSaveVector3s)
            vector3List.Add(gameObject_Cube.transform.position);
        if (isShowPath)
        {
            // The bound Count - 1 keeps i + 1 in range, and a list with fewer than two points
            // draws nothing. Debug.DrawLine shows in the Scene view.
            for (int i = 0; i < vector3List.Count - 1; i++)
            {
                Debug.DrawLine(vector3List[i], vector3List[i + 1]);
            }
        }
    }

    void TestITween()
    {
        Vector3[] path = new Vector3[3];
        path[0] = new Vector3(1, 0, 1);  
        path[1] = new Vector3(0, 1, 1);  
        path[2] = new Vector3(- 1, 0, 1);  
        // "oncompletetarget" sends "oncomplete" to this object, so Stop here runs whichever
        // object the cube is.
        iTween.MoveTo(gameObject_Cube, iTween.Hash("path", path, "time", 5.0f, "orienttopath", true, "easetype", "linear", "oncomplete", "Stop", "oncompletetarget", gameObject));
        // The list is cleared before recording is switched on, so each press starts a new trail.
        vector3List.Clear();
        isSaveVector3s = true;
    }

    /// <summary>
    /// Reached by name through iTween's oncomplete message. SendMessage also reaches private
    /// methods.
    /// </summary>
    void Stop()
    {
        isSaveVector3s = false;
        isShowPath = true;
    }

    public void TestSerializeAndDeserializeArrayClassJson()
    {
        TestDeJsonListClass[] testDeJsonListClasses = new TestDeJsonListClass[2];
        testDeJsonListClasses[0] = new TestDeJsonListClass();
        testDeJsonListClasses[1] = new TestDeJsonListClass();
        // Element 0 sets only id and element 1 sets only name, so the logged JSON shows how the
        // other fields keep their default values.
        testDeJsonListClasses[0].id = 1;
        testDeJsonListClasses[1].name = "2";
        string json = DeJson.Serializer.Serialize(testDeJsonListClasses);
        Debug.Log(json);
        TestDeJsonListClass[] testDeJsonListClasses2 = new DeJson.Deserializer().Deserialize<TestDeJsonListClass[]>(json);
        // Logging an array prints its type name, not its elements.
        Debug.Log(testDeJsonListClasses2);
    }

    /// <summary>
    /// Runs the same steps as TestSerializeAndDeserializeArrayClassJson.
    /// </summary>
    public void TestSerializeAndDeserializeArrayClassJson2()
    {
        TestDeJsonListClass[] testDeJsonListClasses = new TestDeJsonListClass[2];
        testDeJsonListClasses[0] = new TestDeJsonListClass();
        testDeJsonListClasses[1] = new TestDeJsonListClass();
        testDeJsonListClasses[0].id = 1;
        testDeJsonListClasses[1].name = "2";
        string json = DeJson.Serializer.Serialize(testDeJsonListClasses);
        Debug.Log(json);
        TestDeJsonListClass[] testDeJsonListClasses2 = new DeJson.Deserializer().Deserialize<TestDeJsonListClass[]>(json);
        Debug.Log(testDeJsonListClasses2);
    }


    public void TestSerializeAndDeserializeListClassJson()
    {
        UserInfoData userInfoData = new UserInfoData();
        userInfoData.testDeJsonListClasses = new TestDeJsonListClass[3];
        userInfoData.token = "123";
        TestDeJsonListClass testDeJsonListClass = new TestDeJsonListClass();
        testDeJsonListClass.id = 1;
        testDeJsonListClass.name = "2";
        userInfoData.testDeJsonListClasses[0] = testDeJsonListClass;
        TestDeJsonListClass testDeJsonListClass2 = new TestDeJsonListClass();
        testDeJsonListClass2.id = 3;
        testDeJsonListClass2.name = "4";
        userInfoData.testDeJsonListClasses[1] = testDeJsonListClass2;
        TestDeJsonListClass testDeJsonListClass3 = new TestDeJsonListClass();
        testDeJsonListClass3.quantity = 5;
        userInfoData.testDeJsonListClasses[2] = testDeJsonListClass3;
        // Element 2 sets only quantity, so the nested array mixes partly filled objects.
        string json = DeJson.Serializer.Serialize(userInfoData);
        // The JSON string is already built, so replacing the array here does not change what is
        // deserialized.
        userInfoData.testDeJsonListClasses = new TestDeJsonListClass[3];
        Debug.Log(json);
        DeJson.Deserializer deJsonDeserializer = new DeJson.Deserializer();
        userInfoData = deJsonDeserializer.Deserialize<UserInfoData>(json);
        Debug.Log(userInfoData);
        // Serializing again lets the two logged strings be compared to check the round trip.
        json = DeJson.Serializer.Serialize(userInfoData);
        Debug.Log(json);
    }

    public void TestSerializeAndDeserializeProtoJson()
    {
        UserInfoData userInfoData = new UserInfoData();


    }
}
