/*
 * Lets the player pick contacts in the iOS contact picker and sends them a preset text message
 * through IOSSocialManager. For each picked contact it adds the first phone number and the first
 * email, if present, to one recipient list. If the picker fails, it shows an error dialog with the
 * error code and message.
 */
using UnityEngine;
using System.Collections.Generic;

public class iMessageShare : MonoBehaviour 
{
	List<string> recipList;

	static System.Action<TextMessageComposeResult> ui;

	// Use this for initialization
	void Start () 
	{
		recipList = new List<string>();
	}
	
	public void shareMessage(string _text, List<string> _recipient)
	{
		IOSSocialManager.Instance.SendTextMessage(_text,_recipient,delegate(TextMessageComposeResult result) 
		{
			Debug.Log("Message send result: " + result);
		});
	}

	public void testMessage()
	{

	}

	public void showContactsPicker()
	{
		SA.IOSNative.Contacts.ContactStore.Instance.ShowContactsPickerUI(delegate(SA.IOSNative.Contacts.ContactsResult result) {

			if(result.IsSucceeded) 
			{
				// Cleared so recipients from an earlier pick are not sent again.
				recipList.Clear();
				foreach(SA.IOSNative.Contacts.Contact contact in result.Contacts) 
				{
					Debug.Log("contact.GivenName: " + contact.GivenName);

					if(contact.PhoneNumbers.Count > 0)
					{
						recipList.Add(contact.PhoneNumbers[0].Digits);
					}
					
					if(contact.Emails.Count > 0)
					{
						recipList.Add(contact.Emails[0]);
					}
				}

				shareMessage("Warcher defenders iMessage text",recipList);
			}
			else
			{
				IOSMessage.Create("Error", result.Error.Code + " / " + result.Error.Message);
			}
		});
	}
}
