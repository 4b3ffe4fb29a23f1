/*
 * Encrypts bytedata and decrypts the result each time the component is enabled. The inspector then
 * shows the original, encrypted and decrypted bytes side by side.
 */
using UnityEngine;

public class TestData : MonoBehaviour
{
    public  byte[] bytedata;
    public byte[] newdata;
    public byte[] dnewdata;
    public string input_text = "asldjflksajdflasjdkasjdflaksdjf";

    // Use this for initialization
    void Start()
    {
    }
    void OnEnable()
    {
        TData();
    }
    void TData()
    {
        // bytedata must be assigned, because reading its Length throws when it is null.
        newdata = EncryptUtil.encrypt(bytedata, 0, bytedata.Length);
        dnewdata = EncryptUtil.decrypt(newdata, 0, newdata.Length);
    }
}
