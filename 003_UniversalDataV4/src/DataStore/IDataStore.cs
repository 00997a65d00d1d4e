using System.Collections.Generic;
using UniversalDataV4.Values;

namespace UniversalDataV4.DataStore
{
    /// <summary>
    /// Handler for progress notifications; the int passed is an item count or position, so
    /// subscribers can compare it against Items(path) to show a fraction done.
    /// </summary>
    public delegate void DelegateEventProgress(int item);

    /// <summary>
    /// Storage contract for hierarchical records kept under directories. Loading honours
    /// StopRequest and reports progress through OnEventProgress every StepItems items.
    /// </summary>
    public interface IDataStoreBase
    {
        /// <summary>
        /// Прогресс по элементам
        /// </summary>
        event DelegateEventProgress OnEventProgress;

        /// <summary>
        /// Значение шага прогресса
        /// </summary>
        int StepItems { get; set; }
        
        /// <summary>
        /// Текущий элемент загрузки
        /// </summary>
        int Item { get; set; }

        /// <summary>
        /// Запрос на остановку
        /// </summary>
        bool StopRequest { get; set; }

        /// <summary>
        /// Кол-во элементов в указанной ветке данных
        /// </summary>
        /// <param name="path">Путь к ветке</param>
        /// <returns>Кол-во элементов</returns>
        int Items(string path);

        /// <summary>
        /// Записывает в хранилище
        /// </summary>
        /// <param name="directory">директория сохранения</param>
        /// <param name="dataValueBase">класс данных к сохранению</param>
        void Save(string directory, DataValueExtBase dataValueBase);

        /// <summary>
        /// Записывает в хранилище
        /// </summary>
        /// <param name="directory">директория сохранения</param>
        /// <param name="dataValueBase">класс данных к сохранению</param>
        /// <param name="number">Номер элемента</param>
        void Save(string directory, DataValueExtBase dataValueBase, ushort number);

        /// <summary>
        /// Записывает в хранилище
        /// </summary>
        /// <param name="dataValueBases">массив классов данных к сохранению</param>
        void Save(string directory, DataValueExtBase[] dataValueBases);
        
        /// <summary>
        /// Обновляет данные в хранилище
        /// </summary>
        /// <param name="directory">директория расположения</param>
        /// <param name="fileName">имя файла</param>
        /// <param name="dataValueBase">данные</param>
        void Update(string directory, string fileName, DataValueExtBase dataValueBase);

        /// <summary>
        /// Обновляет массив данных в хранилище
        /// </summary>
        /// <param name="directory">директория расположения</param>
        /// <param name="dataValueBases">массив данных</param>
        void Update(string directory, DataValueExtBase[] dataValueBases);

        /// <summary>
        /// Загрузка из хранилища
        /// </summary>
        /// <param name="directory">директория загрузки</param>
        /// <param name="all">загружать все ветви</param>
        /// <returns></returns>
        DataValueExtBase Load(string directory, bool all);

        /// <summary>
        /// Загрузка из хранилища
        /// </summary>
        /// <param name="directory">директория загрузки</param>
        /// <param name="fileName">имя файла для загрузки</param>
        /// <param name="all">загружать все ветви</param>
        /// <returns></returns>
        DataValueExtBase Load(string directory, string fileName, bool all);

        /// <summary>
        /// Загрузка из хранилища
        /// </summary>
        /// <param name="directory">директория загрузки</param>
        /// <param name="number">№ в кол-ве значений</param>
        /// <param name="all">загружать все ветви</param>
        /// <returns></returns>
        DataValueExtBase Load(string directory, ushort number, bool all);

        /// <summary>
        /// Загрузка из хранилища
        /// </summary>
        /// <param name="directory">директория загрузки</param>
        /// <param name="all">загружать все ветви</param>
        /// <returns></returns>
        List<DataValueExtBase> LoadMany(string directory, bool all);

        /// <summary>
        /// Записывает массив значений классов в xml
        /// </summary>
        /// <param name="directory">директория для записи</param>
        /// <param name="subDir">директория относительно главной в которую будет загружен документ</param>
        /// <param name="dataValueExtBases">массив классов</param>
        void ValuesToXml(string directory, string subDir, DataValueExtBase[] dataValueExtBases);

        /// <summary>
        /// записывает значение класса в xml
        /// </summary>
        /// <param name="directory">директория для записи</param>
        /// <param name="item">значение</param>
        /// <param name="dataValueBase">класс</param>
        /// <param name="onlyThis">записывать только сам класс или сам класс и всех прямых потомков</param>
        /// <returns></returns>
        string ValueToXml(string directory, ushort item, DataValueExtBase dataValueBase, bool onlyThis);

    }
}
