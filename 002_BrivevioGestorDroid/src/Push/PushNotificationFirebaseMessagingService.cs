/*
 * Handles Firebase Cloud Messaging callbacks. A refreshed token is saved to SecureStorage under
 * "TOKEN" and to Helpers.TOKEN, and MainActivity reads the stored value on the next start. Each
 * incoming message is first shown as a system notification. Its optional "badge" data value is
 * then added to a chat-message count taken from ContadorMensagemChatUsuario and written to the app
 * icon badge. Both steps catch and log their own exceptions, so a failed notification does not
 * stop the badge update.
 */
using System;
using Android.App;
using Android.Content;
using Android.Media;
using Android.Util;
using Firebase.Messaging;
using Badge.Plugin;
using Xamarin.Essentials;
using Brivevio.Gestor.Forms;

namespace Brivevio.Gestor.Droid.Push
{
    [Service(Exported = true), IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" }), IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    class PushNotificationFirebaseMessagingService : FirebaseMessagingService
    {
        const string TAG = "MyFirebaseMsgService";
        // The same id is used to create the channel and to build the notification, which ties each
        // notification to that channel.
        static string foregroundChannelId = "9001";

        // Per-instance count. It is seeded from ContadorMensagemChatUsuario only while it is zero
        // or less.
        int contadorBadge = 0;

        ContadorMensagemChatUsuario ContadorMensagemChatUsuario;


		public PushNotificationFirebaseMessagingService()
		{
            ContadorMensagemChatUsuario = new ContadorMensagemChatUsuario();
        }

        public override void OnNewToken(string refreshedToken)
        {
            base.OnNewToken(refreshedToken);
            SendRegistrationToServer(refreshedToken);

        }
        void SendRegistrationToServer(string token)
        {
            // SetAsync is not awaited. The "TOKEN" key must match the one MainActivity reads at
            // startup.
            SecureStorage.SetAsync("TOKEN", token);

            Brivevio.Gestor.Forms.Helpers.TOKEN = token;
        }

        public override void OnMessageReceived(RemoteMessage message)
        {
           SendNotification(message);

            try
            {
                var quantidade = 0;
                var badge = "";
                // If the key is missing, badge is null, int.TryParse returns false and the badge
                // is left untouched.
                message.Data.TryGetValue("badge", out badge);

                if (int.TryParse(badge, out quantidade))
				{
                    // For example, with contadorBadge at 0 and a stored count of 3, contadorBadge
                    // becomes 3. A "badge" value of "2" then sets the badge to 5. contadorBadge
                    // itself is never increased by quantidade.
                    if ( contadorBadge <= 0)
					{
                        // When no record exists, Desligado() is called and the check is repeated.
                        // The count is used only if a record exists after that call.
                        if(!ContadorMensagemChatUsuario.TemRegistro())
						{
                            ContadorMensagemChatUsuario.Desligado();
                        }
                        if (ContadorMensagemChatUsuario.TemRegistro())
                        {
                            contadorBadge = ContadorMensagemChatUsuario.QuantidadeMensagemPorUsuario;
                        }
                    }
                    CrossBadge.Current.SetBadge(contadorBadge + quantidade);
                    Log.Debug(TAG, $"Setou o Badge " + contadorBadge.ToString() + quantidade.ToString(), "OnMessageReceived", TAG);
                    

                }

            }
            catch (Exception ex)
            {
                Log.Debug(TAG, "lendo datas2 " + ex.Message, "OnMessageReceived", ex.Message);

            }
        }
        void SendNotification(RemoteMessage message)
        {
            try
            {
                var notificationManager = GetSystemService(Context.NotificationService) as NotificationManager;

                // The channel is rebuilt on every message. Android treats creating an existing
                // channel id with the same settings as a no-op.
                var channel = new NotificationChannel(foregroundChannelId, "messaging_channel", NotificationImportance.High);

                var audioAttributes = new AudioAttributes.Builder()
                    .SetContentType(AudioContentType.Sonification)
                    .SetUsage(AudioUsageKind.Notification)
                    .Build();

                var soundUri = RingtoneManager.GetDefaultUri(RingtoneType.Notification);
                channel.EnableLights(true);
                channel.EnableVibration(true);
                channel.SetSound(soundUri, audioAttributes);

                notificationManager.CreateNotificationChannel(channel);

                // GetNotification() is null for data-only messages. The resulting exception is
                // caught below and no notification is shown.
                var notificationBuilder = new Notification.Builder(this, foregroundChannelId)
                                     .SetContentTitle(message.GetNotification().Title)
                                     .SetContentText(message.GetNotification().Body)
                .SetSmallIcon(Resource.Drawable.logo);

                var notification = notificationBuilder.Build();
                // Every notification uses id 0, so each one replaces the previous notification
                // from this service.
                notificationManager.Notify(0, notification);
            }
            catch (Exception ex)
            {
                Log.Debug(TAG, "SendNotification " + ex.Message);
            }
        }
      
    }
}
