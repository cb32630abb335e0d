/*
 * Staff chat command that takes one weapon or car away from an online user. The target is found by
 * username and the item by name through the weapon or car catalog. If the user owns it, an
 * equipped copy is unequipped and the avatar effect reset, the ownership row is deleted from the
 * database, the entry is removed from the in-memory dictionary, and the removal is announced in
 * chat. An unknown user, item or type, or an item the user doesn't own, only produces a whisper to
 * the caller.
 */
#region

using System;
using System.Collections.Generic;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Groups;
using Plus.HabboHotel.Roleplay;
using Plus.Utilities;

#endregion

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    internal class QuitarObjetoComando : IChatCommand
    {
        public string PermissionRequired => "comando_staff_quitar_objeto";
        public string Parameters => "%usuario% %tipo% %objeto%";
        public string Description => "Quitar un objeto a un usuario.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // Needs exactly three arguments after the command word (user, type, item name), so
            // item names with spaces can't be given.
            if (Params.Length != 4)
            {
                Session.SendWhisper("Uso del comando - :quitarobjeto %usuario% %tipo% %objeto%");
                return;
            }

            var username = Params.Length >= 1 ? Params[1] : "";
            var tipo = Params.Length >= 2 ? Params[2] : "";
            var objetox = Params.Length >= 3 ? Params[3] : "";

            // Also rejects empty arguments when the count is right.
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(objetox) || string.IsNullOrEmpty(tipo))
            {
                Session.SendWhisper("Uso del comando - :quitarobjeto %usuario% %tipo% %objeto%");
                return;
            }

            GameClient client = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(username);
            if (client == null)
            {
                Session.SendWhisper("No se encontro el usuario");
                return;
            }

            // The type is compared lower-cased; only "arma" and "auto" are handled.
            switch (tipo.ToLower())
            {
                case "arma":
                    // The weapon is resolved by the given name; MisArmas is then checked by that
                    // catalog weapon's Id.
                    var arma = PlusEnvironment.GetGame().ObArmasAdministrador().GenObArmas(objetox);
                    if (arma == null)
                    {
                        Session.SendWhisper("No se encontro el arma");
                        return;
                    }

                    if (client.GetRoleplay().MisArmas.ContainsKey(arma.Id))
                    {
                        // Unequips only when the equipped weapon is this one; any other equipped
                        // weapon is left alone.
                        if (client.GetRoleplay().ArmaEquipada != null)
                            if (client.GetRoleplay().ArmaEquipada.ArmaId == arma.Id)
                            {
                                client.GetRoleplay().ArmaEquipada = null;
                                // The effect is reset to 0 only when not driving, on patrol or in
                                // an ambulance, so the effect of those states stays on.
                                if(!client.GetRoleplay().Conduciendo && !client.GetRoleplay().Patrulla && !client.GetRoleplay().Ambulancia)
                                    client.GetHabbo().Effects().ApplyEffect(0);
                            }

                        // The row is matched on both user id and weapon id, so only this user's
                        // ownership is deleted, and this happens before the dictionary entry is
                        // removed.
                        using (var dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                        {
                            dbClient.SetQuery(
                                "DELETE FROM `rol_usuarios_armas` WHERE `usuario_id` = @usuarioid AND `arma_id` = @armaid");
                            dbClient.AddParameter("armaid", arma.Id);
                            dbClient.AddParameter("usuarioid", client.GetHabbo().Id);
                            dbClient.RunQuery();
                        }

                        client.GetRoleplay().MisArmas.Remove(arma.Id);
                        Juego.Chat(Session, "* le quito a " + client.GetHabbo().Username + " la arma " + arma.Arma + "*", 3);
                    }
                    else
                    {
                        Session.SendWhisper("El usuario no tiene esta arma");
                    }

                    // Returns from Execute instead of breaking, ending the command after either
                    // outcome.
                    return;
                case "auto":
                    var auto = PlusEnvironment.GetGame().ObAutosAdministrador().GenObAutos(objetox);
                    if (auto == null)
                    {
                        Session.SendWhisper("No se encontro el auto");
                        return;
                    }

                    // Same flow as the weapon branch, checked by the catalog car's Id in MisAutos.
                    if (client.GetRoleplay().MisAutos.ContainsKey(auto.Id))
                    {
                        if (client.GetRoleplay().AutoEquipado != null)
                            if (client.GetRoleplay().AutoEquipado.AutoId == auto.Id)
                            {
                                // Taking the equipped car also stops driving; the effect then
                                // falls back to the equipped weapon's Efecto, or 0 with no weapon.
                                client.GetRoleplay().AutoEquipado = null;
                                client.GetRoleplay().Conduciendo = false;
                                if (client.GetRoleplay().ArmaEquipada != null)
                                    client.GetHabbo().Effects().ApplyEffect(client.GetRoleplay().ArmaEquipada.Efecto);
                                else client.GetHabbo().Effects().ApplyEffect(0);
                            }

                        using (var dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                        {
                            dbClient.SetQuery(
                                "DELETE FROM `rol_usuarios_autos` WHERE `usuario_id` = @usuarioid AND `auto_id` = @autoid");
                            dbClient.AddParameter("autoid", auto.Id);
                            dbClient.AddParameter("usuarioid", client.GetHabbo().Id);
                            dbClient.RunQuery();
                        }

                        client.GetRoleplay().MisAutos.Remove(auto.Id);
                        // The announcement names the car by its Garage value.
                        Juego.Chat(Session, "* le quito a " + client.GetHabbo().Username + " su "+auto.Garage+"*", 3);
                    }
                    else
                    {
                        Session.SendWhisper("El usuario no tiene este auto");
                    }

                    return;
                // Any other type gets a usage whisper.
                default:
                    Session.SendWhisper("Uso del comando - :quitarobjeto %usuario% %arma/auto/avion/% %nombre%");
                    break;
            }
        }
    }
}
