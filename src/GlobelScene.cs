/// <summary>
/// Static hand-off between scenes; set SceneName before loading Loading.
/// </summary>
public class GlobelScene  {
     public static string SceneName;
     public static string LastSceneName;
}
