using UnityEngine;

public class BulletFireSofa : MonoBehaviour
{
    public BulletFireSofa()
    {

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
