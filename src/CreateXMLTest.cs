/// <summary>
/// Serializable records holding one block's position and type string, wrapped by UserData.
/// </summary>
[System.Serializable]
public class DemoData {
public float x;
public float y;
public float z;
public string type;
}

[System.Serializable]
public class UserData {
public DemoData block;
}
