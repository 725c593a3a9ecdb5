public class ButtonSendMessageBehaviour : ButtonSendMessage { }
