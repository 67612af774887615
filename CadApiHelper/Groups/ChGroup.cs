using CadApiHelper.Core;
using CadApiHelper.Entities.Edit;
using System;
using ZwSoft.ZwCAD.Colors;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using Application = ZwSoft.ZwCAD.ApplicationServices.Application;

namespace CadApiHelper.Groups
{
    /// <summary>
    /// Classe helper para grupos entity.
    /// </summary>
    public static class ChGroup
    {

        /// <summary>
        /// Cria um grupamento de entidades 
        /// </summary>
        /// <param name="groupName">String com o nome que deseja nomear o grupo</param>
        /// <param name="selectable">Bool controller da flag selectable grupo</param>
        /// <param name="ids">Itens constituintes do grupo</param>
        /// <returns>ObjeID do novo grupo</returns>
        public static ChObjectId CreateGroup(string groupName = "", bool selectable = true, ChObjectIdCollection?ids = null)
        {

            //Caso o nome do grupo vier vazio ou nulo, um novo grupo será nomeado
            if (string.IsNullOrEmpty(groupName))
            {
                // An empty or null name is replaced by a generated one, so a caller can create an
                // unnamed group and read its name back from the group later.
                groupName = CreateGroupName();
            }

            //Cria um novo grupo
            Group newGroup = new Group(groupName, selectable)
            {
                Name = groupName,
                Selectable = selectable
            };

            //Funçao de database ativa (para cria-lo) - utilização da biblioteca zwcad server.
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            // Stays null unless the dictionary insert succeeds, which is what the IsNull check
            // below relies on.
            ChObjectId groupId = new ChObjectId();
            //Inicia o processo de transação
            using (Transaction acTrans = db.TransactionManager.StartTransaction())
            {
                // If the group dictionary cannot be opened for write, the new Group object is
                // never added to the database and null is returned.
                if (acTrans.GetObject(db.GroupDictionaryId, OpenMode.ForWrite) is DBDictionary groups)
                {
                    // SetAt replaces any existing entry with the same name, so passing a name
                    // already in use swaps that group out of the dictionary.
                    groupId = (ChObjectId)groups.SetAt(groupName, newGroup);
                    // The group has to be registered with the transaction before Commit, or the
                    // new object is not kept with the drawing.
                    acTrans.AddNewlyCreatedDBObject(newGroup, true);
                    acTrans.Commit();
                }
                else
                {
                    return ObjectId.Null;
                }
            }
            if (groupId.IsNull)
            {
                return groupId;
            }

            // Members are appended in a second, separate edit after the group is committed, so a
            // failure here still leaves an empty group in the drawing and returns its id.
            using (ChEditDbObject<Group> edit = new ChEditDbObject<Group>(groupId, true))
            {
                if (edit.DbObject is  null)
                {
                    return groupId;
                }

                // A null or empty collection yields a group with no members.
                if (ids != null && ids.Count > 0)
                {
                    edit.DbObject.Append(ids);
                }

                edit.Comit();
            }
            return groupId;
        }

        /// <summary>
        /// Gerador de nome aleatorio para grupos
        /// </summary>
        /// <returns>O nome para o grupo, em formato de string.</returns>
        public static string CreateGroupName()
        {
            string result = "";
            do
            {       // O nome do grupo terá o formato G + hora em que for criado.
                // Tick values are unique per creation time; the loop retries only while that exact
                // name is already taken, e.g. "G637..." existing forces a new read of the clock.
                result = "G" + DateTime.Now.Ticks.ToString();
            } while (HasGroupName(result));
            return result;
        }
        /// <summary>
        /// Verifca se existe algum grupo com o nome passado como parametro.
        /// </summary>
        /// <param name="groupName">Nome do grupo para verificaçao de existencia.</param>
        /// <returns>Bool indicando se grupo existe ou não</returns>
        public static bool HasGroupName(string groupName)
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction acTrans = db.TransactionManager.StartTransaction())
            {
                // Opened for read only; the transaction is disposed without commit, which is
                // enough for a lookup.
                return (acTrans.GetObject(db.GroupDictionaryId, OpenMode.ForRead) as DBDictionary).Contains(groupName);
            }
        }

        /// <summary>
        /// Retorna os itens constituintes de um certo grupo.
        /// </summary>
        /// <param name="idGroup">ObjetID do grupo</param>
        /// <returns>Retorna lista de objetIds</returns>
        public static ChObjectIdCollection? GetItensGroup(ObjectId idGroup)
        {
            // The id here is an entity, not a group: the group is found through the entity's
            // persistent reactors.
            using (ChEditEntity edit = new ChEditEntity(idGroup, false))
            {
                if (edit.DbObject is null)
                {
                    return null;
                }

                // Reactors that are not groups are skipped; the first group found is returned, so
                // an entity with no group among its reactors falls through to null.
                foreach (var item in edit.DbObject.GetPersistentReactorIds())
                {
                    using (ChEditDbObject<Group> group = new ChEditDbObject<Group>((ChObjectId)(ObjectId)item,false))
                    {
                        if (group.DbObject is null)
                        {
                            continue;
                        }
                        // A group with no members gives null rather than an empty collection.
                        if (group.DbObject.NumEntities == 0)
                        {
                              return null;
                        }
                        return (ChObjectIdCollection)new ObjectIdCollection(group.DbObject.GetAllEntityIds());
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Retorna os itens constituintes de um certo grupo.
        /// </summary>
        /// <param name="groupName">Nome do grupo</param>
        /// <returns>Retorna lista de objetIds</returns>
        public static ChObjectIdCollection? GetItensGroup(string groupName)
        {
            // Resolving by name first avoids opening anything when the name is unknown.
            ChObjectId idGroup = GetIdGroup(groupName);
            if (idGroup.IsNull)
            {
                return null;
            }

            using (ChEditDbObject<Group> group = new ChEditDbObject<Group>(idGroup, false) )
            {
                if (group.DbObject is null)
                {
                    return null;
                }
                return (ChObjectIdCollection)new ObjectIdCollection(group.DbObject.GetAllEntityIds());
            }
        }

        /// <summary>
        /// Retorna ObjectID de um grupo a partir de seu nome
        /// </summary>
        /// <param name="groupName">Nome do grupo</param>
        /// <returns>ObjectId do grupo, ou nulo se não existir</returns>
        public static ChObjectId GetIdGroup(string groupName)
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction acTrans = db.TransactionManager.StartTransaction())
            {
                if (acTrans.GetObject(db.GroupDictionaryId, OpenMode.ForRead) is DBDictionary groups && groups.Contains(groupName))
                {
                    // Contains is checked first so GetAt is never called for a missing name.
                    return (ChObjectId)groups.GetAt(groupName);
                }
                return ObjectId.Null;
            }
        }
    }
}
