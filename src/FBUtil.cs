/// <summary>
/// Builds the profile picture address for a user id and a requested pixel size.
/// </summary>
public class FBUtil {

	public static string GetPictureURL(string uid, int width, int height){
		return "https://graph.facebook.com/" + uid + "/picture?width=" + width + "&height=" + height;
	}
}
