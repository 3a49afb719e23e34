/*
 * At start this registers itself as the static Instance and checks connectivity by opening a read
 * stream to m_Address. Success sets m_InternetAvailable, and any exception clears it.
 */
using UnityEngine;
using System.Net;

public class InternetPing : MonoBehaviour
{
	private const float m_WaitingTime = 3.0f;

	public Ping IsOnline;

	public static InternetPing Instance;
	public bool m_InternetAvailable;
	public string m_Address = "http://www.google.com";
	private float m_PingStartTime;

	void Start()
	{
		Instance = this;
		CheckForInternetConnection();
	}

	public void CheckForInternetConnection()
	{
		try
		{
			using (WebClient client = new WebClient())
			using (client.OpenRead(m_Address))
			{
				m_InternetAvailable = true;
			}
		}
		catch
		{
			m_InternetAvailable = false;
		}
	}
}
