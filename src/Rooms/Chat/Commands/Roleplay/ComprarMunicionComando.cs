/*
 * Handles the chat command that buys ammunition for a weapon the player owns, inside the armory
 * room. The guards check room, argument count and work state, and read the cooldown under
 * "comprar_municion", which is shared with the medicine command. The quantity counts cartridges
 * and is clamped to 1..50. Rounds added equal the weapon's Cartucho times the quantity and are
 * capped at 500 in BalasInv, while the price is BalasCosto times the quantity. On success the
 * weapon entry is saved with GuardarArmas and the purchase is announced.
 */
using System;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    using Roleplay = Plus.HabboHotel.Roleplay;

    class ComprarMunicionComando : IChatCommand
	{
        public string PermissionRequired => "comando_ventas_comprar_municion";

        public string Parameters => "%arma% %cantidad%";

        public string Description => "Comprar munición de un arma.";

        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            Roleplay.Armas.EstructuraArma ObtArma = null;

            if (Session.GetHabbo().CurrentRoomId != Roleplay.Juego.SalaArmeria)
            { Session.SendWhisper("No te encuentras en la armeria.", 1); return; }

            // Params[0] is the command word, so the weapon name and the quantity make a length of
            // 3.
            if (Params.Length != 3)
            { Session.SendWhisper("Uso del comando - :comprarmunicion %arma% %cantidad%", 1); return; }

            if (Session.GetRoleplay().Trabajando || Session.GetRoleplay().Ambulancia || Session.GetRoleplay().Patrulla || Session.GetRoleplay().PatrullaTransito || Session.GetRoleplay().CamionSwat || Session.GetRoleplay().CamionValores)
            { Session.SendWhisper("No puedes hacer esto mientras trabajas.", 1); return; }

            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("comprar_municion"))
            { Session.GetRoleplay().MultiplesColisiones.Add("comprar_municion", 0); }
            if (Session.GetRoleplay().MultiplesColisiones["comprar_municion"] > 0)
            { Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["comprar_municion"] + "/15]", 1); return; }

            string Arma = Params[1];

            // A non-numeric or out-of-range quantity is rejected here before the clamp.
            int Cantidad;
            if (!int.TryParse(Params[2], out Cantidad))
            { Session.SendWhisper("Uso del comando - :comprarmunicion %arma% %cantidad%", 1); return; }

            int Costo = 0;
            int Cartucho = 0;

            if (Cantidad < 1) { Cantidad = 1; } else if (Cantidad > 50) { Cantidad = 50; }

            // An unknown weapon name or one with Rango unset returns early, which skips the points
            // and cooldown.
            ObtArma = PlusEnvironment.GetGame().ObArmasAdministrador().GenObArmas(Arma);

            if (ObtArma == null)
            { Session.SendWhisper("No se encontro el arma.", 1); return; }

            if (!ObtArma.Rango)
            { Session.SendWhisper("Esta arma no necesita balas.", 1); return; }

            // MisArmas is keyed by the weapon definition's Id, and its entry holds BalasInv.
            if (Session.GetRoleplay().MisArmas.ContainsKey(ObtArma.Id))
            {
                Costo = ObtArma.BalasCosto * Cantidad;
                // Example: with Cartucho 12 and 3 cartridges, 36 rounds are added. With 470
                // already held, 470 + 36 = 506 exceeds 500 and is refused.
                Cartucho = ObtArma.Cartucho * Cantidad;

                if (Session.GetRoleplay().MisArmas[ObtArma.Id].BalasInv >= 500 || Session.GetRoleplay().MisArmas[ObtArma.Id].BalasInv + Cartucho > 500)
                { Session.SendWhisper("Ya tienes el maximo de balas en el inventario para esta arma.", 1); return; }

                if (Session.GetHabbo().Credits >= Costo)
                {
                    // The rounds are added and credits charged before GuardarArmas, so the saved
                    // entry carries the new BalasInv.
                    Session.GetRoleplay().MisArmas[ObtArma.Id].BalasInv += Cartucho;

                    Session.GetHabbo().Credits -= Costo;
                    Session.GetRoleplay().ActualizarCreditos();

                    Session.GetRoleplay().GuardarArmas(Session.GetRoleplay().MisArmas[ObtArma.Id]);

                    Roleplay.Juego.Chat(Session, "*compro " + Cantidad + " cartucho(s) de " + ObtArma.Cartucho + " balas para un " + ObtArma.Arma + " por $" + Costo + "*", 6);
                } else
                { Session.SendWhisper("No tienes el dinero suficiente para comprar un cartucho de " + ObtArma.Arma + " ($" + ObtArma.BalasCosto + ")", 1); return; }
            } else
                Session.SendWhisper("Al parecer no tienes un " + ObtArma.Arma + ".", 1);

            Session.GetHabbo().GetStats().AchievementPoints += 5;

            Session.GetRoleplay().MultiplesColisiones["comprar_municion"] = 15;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
