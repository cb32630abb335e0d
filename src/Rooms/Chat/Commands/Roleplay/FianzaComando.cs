/*
 * Lets a caller in the prison room pay bail for another online user who is arrested and neither
 * rioting nor escaped, at ArrestadoDurante times 90 credits. The price is taken from the caller,
 * the target's arrest and its length are cleared, and the police radio is told.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Rooms;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class FianzaComando : IChatCommand
    {
		public string PermissionRequired
		{
			get { return "comando_general_fianza"; }
		}

		public string Parameters
		{
			get { return "%usuario%"; }
		}

		public string Description
		{
			get { return "Pagar fianza de un usuario."; }
		}

		public void Execute(GameClient Session, Room Room, string[] Params)
		{
			if (Session.GetHabbo().CurrentRoomId != Juego.SalaPrision) { Session.SendWhisper("En este lugar no se puede pagar la fianza.", 1); return; }
			if (Params.Length != 2) { Session.SendWhisper("Uso del comando - :fianza %usuario%", 1); return; }
            if (Session.GetRoleplay().Trabajando) { Session.SendWhisper("No puedes hacer esto mientras trabajas.", 1); return; }

			string Username = Params.Length >= 1 ? Params[1] : "";
			if (string.IsNullOrEmpty(Username)) { Session.SendWhisper("No se encontro el usuario.", 1); return; }
			if(Session.GetRoleplay().Arrestado || Session.GetRoleplay().Muerto || Session.GetHabbo().GetRoomUser().Frozen){ Session.SendWhisper("No puedes hacer esto ahora.", 1); return; }

			GameClient User = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Username);
            // Comparing Habbo objects rejects the caller as their own target.
            if (User == null || User.GetHabbo() == Session.GetHabbo()) { Session.SendWhisper("No se encontro el usuario o eres tu mismo.", 1); return; }
            if (!User.GetRoleplay().Arrestado || User.GetRoleplay().Motin || User.GetRoleplay().Fugado) { Session.SendWhisper(User.GetHabbo().Username + " no esta arrestado, se encuentra fugado o en un motin."); return; }
            // Worked price: an ArrestadoDurante of 5 costs 450 credits, so a caller holding 449 is
            // refused and one holding exactly 450 is left with 0.
            if ((User.GetRoleplay().ArrestadoDurante * 90) > Session.GetHabbo().Credits)
            { Session.SendWhisper("Necesitas " + (User.GetRoleplay().ArrestadoDurante * 90) + " billetes para pagar la fianza.", 1); return; }

            // checked makes an overflowing subtraction throw rather than wrap. The balance check
            // above already keeps the result at zero or more.
            Session.GetHabbo().Credits = checked(Session.GetHabbo().Credits - (User.GetRoleplay().ArrestadoDurante * 90));
            Session.GetRoleplay().ActualizarCreditos();
            Juego.Chat(Session, "*pago la fianza de " + User.GetHabbo().Username + "*", 37);
            User.GetRoleplay().Arrestado = false;
            // Zeroing the length also means a later guilty verdict uses its typed sentence for
            // this user.
            User.GetRoleplay().ArrestadoDurante = 0;
            PlusEnvironment.GetGame().GetClientManager().RadioPolicia(Session, true, "se a pagado la fianza de " + User.GetHabbo().Username);
		}
    }
}
