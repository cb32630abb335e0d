/*
 * Handles the chat command that buys first-aid kits or energy drinks in the pharmacy room. After
 * the room and argument checks, it reads the cooldown stored under "comprar_municion", the same
 * key the ammunition command uses, so either purchase blocks the other while the counter is
 * positive. When pharmacy employees are present, it returns before buying anything and sets no
 * cooldown. Otherwise the quantity is clamped to 1..15 and the price comes from PrecioObjeto times
 * the quantity. A 100-item cap applies to each kind, and the command then announces, adds the
 * items and charges credits.
 */
using System;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    using Roleplay = Plus.HabboHotel.Roleplay;

    class ComprarMedicinaComando : IChatCommand
	{
        public string PermissionRequired => "comando_ventas_comprar_medicina";

        public string Parameters => "%medicina% %cantidad%";

        public string Description => "Comprar medicina.";

        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            if (Session.GetHabbo().CurrentRoomId != Roleplay.Juego.SalaFarmacia)
            { Session.SendWhisper("No te encuentras en la farmacia.", 1); return; }

            // Params[0] is the command word, so the medicine name and the quantity make a length
            // of 3.
            if (Params.Length != 3)
            { Session.SendWhisper("Uso del comando - :comprarmedicina %medicina% %cantidad%", 1); return; }

            // This key is shared with the ammunition purchase, and the whisper shows it against
            // 15.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("comprar_municion"))
            { Session.GetRoleplay().MultiplesColisiones.Add("comprar_municion", 0); }
            if (Session.GetRoleplay().MultiplesColisiones["comprar_municion"] > 0)
            { Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["comprar_municion"] + "/15]", 1); return; }

            // Employees present means an early return, so neither points nor cooldown are applied.
            if (Roleplay.Juego.EmpFarmacia.Count > 0)
            {
                Session.SendWhisper("Hay empleados laborando en la farmacia, solicitala.", 1);
                return;
            }

            string Medicina = (Params.Length >= 1) ? Params[1] : "";

            // Params.Length is already 3, so the conditional always converts Params[2]. A
            // non-numeric or out-of-range value shows the usage message.
            int Cantidad = 0;
            if (Params.Length >= 2 && !int.TryParse(Params[2], out Cantidad))
            { Session.SendWhisper("Uso del comando - :comprarmedicina %medicina% %cantidad%", 1); return; }

            int Costo = 0;

            // Clamp examples: 0 becomes 1, and 20 becomes 15.
            if (Cantidad < 1) { Cantidad = 1; } else if (Cantidad > 15) { Cantidad = 15; }

            switch (Medicina.ToLower()) 
            {
                case "botiquin":
                case "botiquines":
                case "vida":
                case "salud":
                    // The unit price comes from PrecioObjeto for the item kind. For example, a
                    // unit price of 25 makes 4 kits cost 100 credits.
                    Costo = Session.GetRoleplay().PrecioObjeto(Roleplay.Rol.ObjetoMochila.Botiquines) * Cantidad;

                    // Here credits are checked before the cap, so a player who is short of money
                    // hears that even when already at the cap.
                    if (Session.GetHabbo().Credits < Costo)
                    { Session.SendWhisper("No tienes el dinero suficiente para relizar la compra.", 1); return; }

                    // The cap is 100 per item kind. With 95 kits, buying 6 reaches 101 and is
                    // refused, while buying 5 passes.
                    if (Session.GetRoleplay().MisObjetos(Roleplay.Rol.ObjetoMochila.Botiquines) >= 100 || Session.GetRoleplay().MisObjetos(Roleplay.Rol.ObjetoMochila.Botiquines) + Cantidad > 100)
                    { Session.SendWhisper("Ya tienes el maximo de botiquines en el inventario.", 1); return; }

                    // The announcement goes out before AgregarObjeto adds the items and before the
                    // credits are charged.
                    Roleplay.Juego.Chat(Session, "*compro " + Cantidad + " botiquines por " + Costo + "*", 6);

                    Session.GetRoleplay().AgregarObjeto(Roleplay.Rol.ObjetoMochila.Botiquines, Cantidad);

                    Session.GetHabbo().Credits -= Costo;
                    Session.GetRoleplay().ActualizarCreditos();

                    PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Session, "ACH_Compras", 1);
                    break;

                case "energizante":
                case "redbull":
                case "monster":
                    Costo = Session.GetRoleplay().PrecioObjeto(Roleplay.Rol.ObjetoMochila.Energizantes) * Cantidad;

                    if (Session.GetHabbo().Credits < Costo)
                    { Session.SendWhisper("No tienes el dinero suficiente para relizar la compra.", 1); return; }

                    if (Session.GetRoleplay().MisObjetos(Roleplay.Rol.ObjetoMochila.Energizantes) >= 100 || Session.GetRoleplay().MisObjetos(Roleplay.Rol.ObjetoMochila.Energizantes) + Cantidad > 100)
                    { Session.SendWhisper("Ya tienes el maximo de energizantes en el inventario.", 1); return; }

                    Roleplay.Juego.Chat(Session, "*compro " + Cantidad + " energizantes por " + Costo + "*", 6);

                    Session.GetRoleplay().AgregarObjeto(Roleplay.Rol.ObjetoMochila.Energizantes, Cantidad);

                    Session.GetHabbo().Credits -= Costo;
                    Session.GetRoleplay().ActualizarCreditos();

                    PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Session, "ACH_Compras", 1);
                    break;

                // An unknown medicine name only whispers the usage, then falls through to the
                // points and the shared cooldown.
                default:
                    Session.SendWhisper("Uso del comando - :comprarmedicina %botiquin/energizante%", 1);
                    break;
            }

            Session.GetHabbo().GetStats().AchievementPoints += 5;

            // Setting the shared key to 15 also blocks the ammunition command until the counter
            // drops back to 0.
            Session.GetRoleplay().MultiplesColisiones["comprar_municion"] = 15;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
