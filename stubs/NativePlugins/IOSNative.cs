// Stand-in for the iOS Native plugin (Stan's Assets): the text message composer (IOSSocialManager),
// the contacts picker (SA.IOSNative.Contacts.ContactStore) and the native alert (IOSMessage).
// Nothing reaches a phone: sent messages and shown alerts are recorded; the device's contacts are a
// list a run or a test fills (ContactStore.deviceContacts), and a test may make the picker fail
// (ContactStore.pickerError).
using System;
using System.Collections.Generic;
using UnityEngine;

public enum TextMessageComposeResult { Cancelled, Sent, Failed }

public class IOSSocialManager
{
    public class TextMessage
    {
        public string body;
        public List<string> recipients;
    }

    static IOSSocialManager instance;

    // Every message sent from the composer, in order.
    public static readonly List<TextMessage> sentMessages = new List<TextMessage>();

    public static IOSSocialManager Instance
    {
        get
        {
            if (instance == null) instance = new IOSSocialManager();
            return instance;
        }
    }

    // The composer opens with the body and recipients filled in; the player sends it.
    public void SendTextMessage(string body, List<string> recipients, Action<TextMessageComposeResult> callback)
    {
        sentMessages.Add(new TextMessage { body = body, recipients = new List<string>(recipients) });
        Debug.Log("iOS text message to " + string.Join(", ", recipients) + ": " + body);
        if (callback != null) callback(TextMessageComposeResult.Sent);
    }
}

public class IOSMessage
{
    // Every alert shown, in order.
    public static readonly List<IOSMessage> shown = new List<IOSMessage>();

    public string title;
    public string message;

    public static IOSMessage Create(string title, string message)
    {
        IOSMessage alert = new IOSMessage { title = title, message = message };
        shown.Add(alert);
        Debug.Log("iOS alert: " + title + ": " + message);
        return alert;
    }
}

namespace SA.IOSNative.Contacts
{
    public class PhoneNumber
    {
        public string Digits;
    }

    public class Contact
    {
        public string GivenName;
        public List<PhoneNumber> PhoneNumbers = new List<PhoneNumber>();
        public List<string> Emails = new List<string>();
    }

    public class Error
    {
        public int Code;
        public string Message;

        public Error(int code, string message)
        {
            Code = code;
            Message = message;
        }
    }

    public class ContactsResult
    {
        public List<Contact> Contacts = new List<Contact>();
        public Error Error;

        public bool IsSucceeded { get { return Error == null; } }
    }

    public class ContactStore
    {
        static ContactStore instance;

        // The contacts on the device; the picker hands them all back.
        public static readonly List<Contact> deviceContacts = new List<Contact>();
        // When set, the picker fails with this error (e.g. access to contacts denied).
        public static Error pickerError;

        public static ContactStore Instance
        {
            get
            {
                if (instance == null) instance = new ContactStore();
                return instance;
            }
        }

        public void ShowContactsPickerUI(Action<ContactsResult> callback)
        {
            ContactsResult result = new ContactsResult();
            if (pickerError != null) result.Error = pickerError;
            else result.Contacts.AddRange(deviceContacts);
            callback(result);
        }
    }
}
