// Stand-in for the Hami in-app purchase plugin's product (one entry of the store's product list).
public class HamiProduct
{
	public string m_identifier;
	public string m_title;
}
