/*
 * Console entry point for the updater. It tries to refresh translations, and a failure there only
 * prints a message. It then finishes a pending interrupted update before running the normal
 * update, and prints the result text and every note in description.
 */
using System;

namespace LanlaLin
{
    static class Program
    {
        /// <summary>
        /// Обновляет переводы, завершает прерванное обновление и обновляет плагины.
        /// Аргумент force скачивает обновления заново, без сравнения с локальным списком.
        /// </summary>
        static void Main(string[] args)
        {
            try
            {
                TR.UpdateLanguage();
            }
            catch
            {
                Console.WriteLine(TR.GT("Не удалось обновить переводы"));
            }
            string sresult;
            UpdatePlug updatePlug = new UpdatePlug();
            if (updatePlug.IsUpdateInProgress())
            {
                updatePlug.DoCopyUpdate(out sresult);
                Console.WriteLine(sresult);
            }
            Description description = new Description();
            // Only the first argument is checked, and only the exact lowercase word force is
            // recognised.
            if (args.Length > 0 && args[0] == "force") description.forceupdate = 1;
            updatePlug.Update(out sresult, out int isnewversion, ref description);
            Console.WriteLine(sresult);
            foreach (string name in description.Notes)
                Console.WriteLine(name);
        }
    }
}
