using System;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Managers;

namespace OneApp.Core.Interfaces.Monitors
{
    /// <summary>
    /// Основа для всех задач монитора продуктов. Параметры таймера опроса и первоначальная задержка в вызове
    /// добавлены как свойства для лучшей поддержки тестового кода.
    /// </summary>
    public interface IProductMonitorTask
    {
        /// <summary>
        /// Name used to tell monitor tasks apart.
        /// </summary>
        public string Name { get; }
        /// <summary>
        /// Первоначальная задержка в вызове
        /// </summary>
        public TimeSpan StartupDelay { get; }

        /// <summary>
        /// Параметр таймера для проверки монитора продукта.
        /// </summary>
        public TimeSpan LoopTime { get; }

        /// <summary>
        /// Инициализирует задачу монитора
        /// </summary>
        /// <param name="productManager">Менеджер продуктов, администрирующий продуктовый список приложения</param>
        /// <param name="rerunCallback">Метод обратного вызова для перезапуска всех задач монитора принудительно</param>
        public void Initialize(IProductList productManager, Action rerunCallback);

        /// <summary>
        /// Выполняет соответствующий слушатель/любой другой монитор услуг. Примечание: выполнение блокировки не допускается
        /// </summary>
        /// <returns>Наблюдаемое значение - необходимая задача, которая выполняется один раз</returns>
        public Task RunMonitorAsync(CancellationToken token);
    }
}
