/*
 * Declares two data-access contracts. IMapper works on a single stored type. IPersistenceFacade
 * offers the same operations, but its Get and RemoveAll take a class name to select the type. Set
 * and Remove take the object itself, so they carry no class name.
 */
using System;
using System.Collections.Generic;
namespace Persistency.DAL
{
    /// <summary>
    /// Interface to the databasee
    /// </summary>
    interface IMapper
    {
        List<object> Get();
        List<object> Get(object filter);
        object Get(Guid uid);
        void Set(object obj);
        void Remove(object obj, bool isRealDelete);
        void RemoveAll();
        void RecreateDatabase();
        void CleanupData();
    }

    public interface IPersistenceFacade
    {
        List<object> Get(string className);
        List<object> Get(object filter, string className);
        object Get(Guid uid, string className);
        void Set(object obj);
        void Remove(object obj, bool isRealDelete);
        void RemoveAll(string className);
        void RecreateDatabase();
        void CleanupData();
    }
}
