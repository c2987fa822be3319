/*
 * Runs a batch against the service. It reads a folder and its direct subfolders into orders,
 * creates each order and its instructions on the server, polls every instruction until it reports
 * finished or error, downloads each new file into the save folder, and then cleans up every order.
 * ExecuteBatch runs these stages strictly in sequence, and each stage returns the queue the next
 * one consumes. The stages share the same BatchOrder, BatchInstruction and BatchFile objects and
 * update their State strings as they go. Each server call runs inside a task started with
 * Task.Factory.StartNew.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Caliburn.Micro;
using Melrotra.EdcServer.Contract;
using Melrotra.EdcServer.TestClient.ServiceClient.Configuration;
using Melrotra.EdcServer.TestClient.ServiceConsumer;
using Directory = System.IO.Directory;

namespace Melrotra.EdcServer.TestClient.ServiceClient.Batch
{
  public class BatchViewModel : PropertyChangedBase, IBatchViewModel
  {
    /// <summary>
    /// Sent as the Format of every order the batch creates.
    /// </summary>
    public const string BatchInstructionFormat = "dcml";
    /// <summary>
    /// PollInstructions compares server states against the finished and error values, and
    /// ExecuteBatch keeps the cleaned-up value when it marks failures.
    /// </summary>
    private const string CleanedUpState = "cleaned up";
    private const string FinishedState = "finished";
    private const string ErrorState = "error";
    private const string CreatedState = "created";
    private const string DownloadedState = "downloaded";

    private readonly IEdcServiceConsumer edcServiceConsumer;
    private readonly IConfigurationProvider configurationProvider;

    /// <summary>
    /// Each Value is passed to Encoding.GetEncoding when an instruction file is read, and the
    /// stored user setting must equal one of these values.
    /// </summary>
    private static readonly Collection<FileFormatOptionModel> DefinedFileFormatOptions = new Collection<FileFormatOptionModel>
      {
        new FileFormatOptionModel("ASCII", "ASCII (7-Bit US ASCII)"),
        new FileFormatOptionModel("ISO-8859-1", "ISO-8859-1 (Western European)"),
        new FileFormatOptionModel("ISO-8859-2", "ISO-8859-2 (Central European)"),
        new FileFormatOptionModel("ISO-8859-3", "ISO-8859-3 (Latin 3)"),
        new FileFormatOptionModel("UTF-8", "UTF-8 (Unicode)")
      };

    private readonly IUserSettings userSettings;
    private bool canExecuteBatch;
    private FileFormatOptionModel selectedFileFormatOption;

    public BatchViewModel(IEdcServiceConsumer edcServiceConsumer, IConfigurationProvider configurationProvider, IUserSettings userSettings)
    {
      this.edcServiceConsumer = edcServiceConsumer;
      this.configurationProvider = configurationProvider;
      this.userSettings = userSettings;

      this.CanExecuteBatch = true;
      // First throws if the saved BatchFileFormat matches none of the five values, for example
      // "UTF-16", so the constructor fails.
      this.selectedFileFormatOption = DefinedFileFormatOptions.First(x => x.Value == userSettings.BatchFileFormat);
      this.Batch = new BatchModel(userSettings);
    }

    public IBatchModel Batch { get; set; }

    public FileFormatOptionModel SelectedFileFormatOption
    {
      get { return this.selectedFileFormatOption; }
      set
      {
        // Null and same-value selections are ignored, and any other choice is written to the user
        // settings at once.
        if (value != null &&
            this.selectedFileFormatOption.Value != value.Value)
        {
          this.selectedFileFormatOption = value;
          this.userSettings.BatchFileFormat = value.Value;
        }
      }
    }

    public bool CanExecuteBatch
    {
      get { return this.canExecuteBatch; }
      // Raises the change notification so Caliburn.Micro re-checks this guard for ExecuteBatch and
      // disables the action while a batch runs.
      private set
      {
        this.canExecuteBatch = value;
        this.NotifyOfPropertyChange(() => this.CanExecuteBatch);
      }
    }

    public IEnumerable<FileFormatOptionModel> FileFormatOptions
    {
      get { return DefinedFileFormatOptions; }
    }

    /// <summary>
    /// Because this is async void, nothing escapes to the caller: every stage is awaited inside the
    /// try, and failures only show as order states.
    /// </summary>
    public async void ExecuteBatch()
    {
      this.Batch.Orders.Clear();
      this.CanExecuteBatch = false;

      // Starts empty so the catch block has a list to walk even if loading from disk throws, for
      // example when the folder is missing.
      var batchOrders = new List<BatchOrder>();
      try
      {
        batchOrders = (await this.LoadOrdersFromDisc()).ToList();
        var pending = await this.CreateOrdersAndInstructions(batchOrders);
        var downloadQueue = await this.PollInstructions(pending);
        await this.DownloadFiles(downloadQueue);

        // Cleanup runs only after every download, so a failure in any earlier stage skips cleanup
        // for all orders.
        await this.CleanUpOrders(batchOrders);
      }
      catch (Exception)
      {
        // Orders already cleaned up keep their state. If cleanup fails on the third of three
        // orders, the first two stay "cleaned up" and the third becomes "error".
        foreach (var batchOrder in batchOrders.Where(o => o.State != CleanedUpState))
        {
          batchOrder.State = ErrorState;
        }
      }
      finally
      {
        // Re-enables the action on success and on failure alike.
        this.CanExecuteBatch = true;
      }
    }

    /// <summary>
    /// Starts the folder scan as a task that the caller awaits.
    /// </summary>
    private Task<IEnumerable<BatchOrder>> GetOrdersFromDisc(string folderPath)
    {
      var orders = new Task<IEnumerable<BatchOrder>>(() => GetBatchOrders(folderPath));
      orders.Start();
      return orders;
    }

    private Task<PublicCreateOrderResponse> CreateOrder()
    {
      return Task.Factory.StartNew(() => this.edcServiceConsumer.CreateOrder(new PublicCreateOrderRequest { Format = BatchInstructionFormat }));
    }

    private Task<PublicCreateInstructionResponse> CreateInstruction(string orderToken, BatchInstruction instruction)
    {
      return Task.Factory.StartNew(() =>
        {
          // The encoding is read when each file is loaded, so changing the selection during a
          // batch affects the files read after the change.
          var encoding = Encoding.GetEncoding(this.SelectedFileFormatOption.Value);
          var file = File.ReadAllText(instruction.Path, encoding);
          return this.edcServiceConsumer.CreateInstruction(orderToken, file);
        });
    }

    private Task<PublicInstructionStateResponse> Poll(string orderToken, string instructionToken)
    {
      return Task.Factory.StartNew(() => this.edcServiceConsumer.GetInstructionState(orderToken, instructionToken));
    }

    private Task<string> Download(string orderToken, string fileToken)
    {
      return Task.Factory.StartNew(() =>
        {
          var response = this.edcServiceConsumer.DownloadFile(orderToken, fileToken);
          // The file name comes from the server response. A name that resolves outside the save
          // folder throws here, and ExecuteBatch then marks the orders as error.
          var filePath = GetPathInFolder(this.configurationProvider.SaveFolderPath, response.Name);
          Directory.CreateDirectory(this.configurationProvider.SaveFolderPath);
          // Overwrites any existing file with the same name in the save folder.
          File.WriteAllBytes(filePath, response.Content);
          return response.Name;
        });
    }

    private static string GetPathInFolder(string folderPath, string name)
    {
      // A null or empty folder path means the current directory.
      var baseFolder = Path.GetFullPath(string.IsNullOrEmpty(folderPath) ? "." : folderPath);
      // The trailing separator stops a sibling such as "c:\temp2\a" from passing a check against
      // "c:\temp".
      var prefix = baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? baseFolder : baseFolder + Path.DirectorySeparatorChar;
      // With folder "c:\temp", the name "sub\a.txt" gives "c:\temp\sub\a.txt" and passes. The name
      // "..\a.txt" gives "c:\a.txt", which fails the check below. A rooted name replaces the base
      // in Path.Combine and is checked the same way.
      var fullPath = Path.GetFullPath(Path.Combine(baseFolder, name));
      if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
      {
        throw new InvalidOperationException("The file name '" + name + "' points outside of the save folder.");
      }

      return fullPath;
    }

    private Task CleanUp(string orderToken)
    {
      return Task.Factory.StartNew(() => this.edcServiceConsumer.CleanUp(orderToken));
    }

    private async Task<IEnumerable<BatchOrder>> LoadOrdersFromDisc()
    {
      var orders = (await this.GetOrdersFromDisc(this.Batch.FolderPath)).ToList();
      foreach (var order in orders)
      {
        // Orders appear in Batch.Orders as soon as the scan ends, before any server call.
        this.Batch.Orders.Add(order);
      }

      return orders;
    }

    /// <summary>
    /// Orders and instructions are created one call at a time, in disk order. A folder with no
    /// files still gets an order but adds nothing to the pending queue.
    /// </summary>
    private async Task<Queue<BatchOrderInstructionPair>> CreateOrdersAndInstructions(IEnumerable<BatchOrder> batchOrders)
    {
      var pending = new Queue<BatchOrderInstructionPair>();

      foreach (var batchOrder in batchOrders)
      {
        var orderResponse = await this.CreateOrder();
        batchOrder.OrderToken = orderResponse.OrderToken;
        batchOrder.State = CreatedState;

        foreach (var instruction in batchOrder.InstructionFiles)
        {
          var instructionResponse = await this.CreateInstruction(batchOrder.OrderToken, instruction);
          instruction.InstructionToken = instructionResponse.InstructionToken;
          instruction.State = CreatedState;
          pending.Enqueue(new BatchOrderInstructionPair(batchOrder, instruction));
        }
      }

      return pending;
    }

    /// <summary>
    /// Polls round-robin: each instruction is dequeued, polled and put back until it reports
    /// finished or error, with a 10 ms pause before every poll. For instructions A and B, where A
    /// finishes on its first poll and B on its third, the sequence is A, B, B, B.
    /// </summary>
    private async Task<Queue<BatchOrderFilePair>> PollInstructions(Queue<BatchOrderInstructionPair> pending)
    {
      var downloadQueue = new Queue<BatchOrderFilePair>();

      while (pending.Any())
      {
        await Task.Delay(10);
        var job = pending.Dequeue();
        var order = job.Order;
        var instruction = job.Instruction;

        var pollResponse = await this.Poll(order.OrderToken, instruction.InstructionToken);
        instruction.State = pollResponse.State;

        // Only tokens not yet recorded on the instruction are added, so repeated polls returning
        // the same tokens do not queue duplicate downloads.
        foreach (var fileToken in pollResponse.FileTokens.Where(token => instruction.Files.All(f => f.FileToken != token)))
        {
          var file = new BatchFile { FileToken = fileToken, State = "to be downloaded" };
          instruction.Files.Add(file);
          downloadQueue.Enqueue(new BatchOrderFilePair(order, file));
        }

        // Any other state string, including unknown ones, keeps the instruction in the queue.
        if (pollResponse.State != FinishedState &&
            pollResponse.State != ErrorState)
        {
          pending.Enqueue(job);
        }
      }
      
      return downloadQueue;
    }

    /// <summary>
    /// Downloads files one at a time in the order polling found them, 10 ms apart.
    /// </summary>
    private async Task DownloadFiles(Queue<BatchOrderFilePair> downloadQueue)
    {
      while (downloadQueue.Any())
      {
        await Task.Delay(10);    
        var pair = downloadQueue.Dequeue();
        var order = pair.Order;
        var file = pair.File;
        var fileName = await this.Download(order.OrderToken, file.FileToken);
        file.Name = fileName;
        file.State = DownloadedState;
      }
    }

    /// <summary>
    /// The state changes only after the cleanup call returns, so an order whose cleanup throws can
    /// still be marked as error.
    /// </summary>
    private async Task CleanUpOrders(IEnumerable<BatchOrder> batchOrders)
    {
      foreach (var batchOrder in batchOrders)
      {
        await this.CleanUp(batchOrder.OrderToken);
        batchOrder.State = CleanedUpState;
      }
    }

    /// <summary>
    /// Reads only the root and its direct subfolders, with no deeper recursion, and makes one order
    /// per folder from that folder's own files. A root holding a.txt, with subfolder s1 holding
    /// b.txt and an empty subfolder s2, yields three orders: root [a.txt], s1 [b.txt] and s2 [].
    /// </summary>
    private static IEnumerable<BatchOrder> GetBatchOrders(string folderPath)
    {
      var directoryQueue = new Queue<String>();
      directoryQueue.Enqueue(folderPath);
      foreach (var subFolderPath in Directory.GetDirectories(folderPath))
      {
        directoryQueue.Enqueue(subFolderPath);
      }

      var orders = new List<BatchOrder>();
      while (directoryQueue.Count > 0)
      {
        var path = directoryQueue.Dequeue();
        var instructions = from filePath in Directory.GetFiles(path) select new BatchInstruction { Path = filePath };
        var order = new BatchOrder { Name = folderPath };
        foreach (var instruction in instructions)
        {
          order.InstructionFiles.Add(instruction);
        }

        // Each order is named by its own folder path, which replaces the root path set above.
        order.Name = path;
        orders.Add(order);
      }

      return orders;
    }

    /// <summary>
    /// Ties a discovered file to its order so the download can use that order's token.
    /// </summary>
    private class BatchOrderFilePair
    {
      public BatchOrderFilePair(BatchOrder order, BatchFile file)
      {
        this.Order = order;
        this.File = file;
      }

      public BatchOrder Order { get; private set; }
      public BatchFile File { get; private set; }
    }

    /// <summary>
    /// Ties an instruction to its order so polling can send both tokens.
    /// </summary>
    private class BatchOrderInstructionPair
    {
      public BatchOrderInstructionPair(BatchOrder order, BatchInstruction instruction)
      {
        this.Order = order;
        this.Instruction = instruction;
      }

      public BatchOrder Order { get; private set; }
      public BatchInstruction Instruction { get; private set; }
    }
  }
}
