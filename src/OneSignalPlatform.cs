using System.Collections.Generic;
using OneSignalPush.MiniJSON;

// Contains methods that need to be overridden for each platform OneSignal supports.
public interface OneSignalPlatform {
   // Set the logLevel be either OneSignal.LOG_LEVEL.NONE (no logging), OneSignal.LOG_LEVEL.WARN (default), OneSignal.LOG_LEVEL.INFO (Log is not required that much, but some info) and OneSignal.LOG_LEVEL.DEBUG (All logging to debug and straighten out issues).
   void SetLogLevel(OneSignal.LOG_LEVEL logLevel, OneSignal.LOG_LEVEL visualLevel);
   // Option to prompt user to accept push notifications immediately instead of having users need to enable inside the app's settings.
   void RegisterForPushNotifications();
   // Send a tag to OneSignal server to record custom traits about the user.
   void SendTag(string tagName, string tagValue);
   // Batch send tags.
   void SendTags(IDictionary<string, string> tags);
   // Request to retrieve custom tags about the user object from the OneSignal server.
   void GetTags();
   // Delete a tag from the server.
   void DeleteTag(string key);
   // Delete a list of tags from the server.
   void DeleteTags(IList<string> keys);

   /// <summary>
   /// Returns nothing; the ids arrive through the IdsAvailable callback.
   /// </summary>
   void IdsAvailable();
   // Whether the user wants to receive notifications.
   void SetSubscription(bool enable);

   /// <summary>
   /// data is the notification payload as key-value pairs.
   /// </summary>
   void PostNotification(Dictionary<string, object> data);

   void SyncHashedEmail(string email);

   /// <summary>
   /// Asks the user for location permission.
   /// </summary>
   void PromptLocation();
}
