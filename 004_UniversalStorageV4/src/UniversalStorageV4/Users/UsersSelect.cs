/*
 * Declares an empty class in the Users namespace, with no members.
 */
using System.Windows;
using System.Windows.Controls;
using XUtils;
using XUtils.DialogsSimple;


namespace UniversalStorageV4.Users
{
    public class UsersSelect
    {
    }  // class UsersSelect
}
