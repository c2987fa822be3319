/*
 * Code-behind for the batch user control. The constructor loads the XAML, and the static
 * SampleData property builds a fully populated BatchViewModel from fixed values, passing null for
 * every dependency and for the settings object.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace Melrotra.EdcServer.TestClient.ServiceClient.Batch
{
    public partial class BatchView : UserControl
    {
        /// <summary>
        /// Each read builds a new object graph with fresh Guid tokens, so two reads share no
        /// instances and their tokens differ.
        /// </summary>
        public static BatchViewModel SampleData
        {
            get
            {
                // The graph holds one order in state "cleaned up" with one "pending" instruction
                // and three files: one "ready for download" with no name, and two "downloaded",
                // one with a long name.
                return new BatchViewModel(null, null, null)
                {
                    Batch = new BatchModel(null)
                    {
                        FolderPath = @"c:\output",
                        Orders = new ObservableCollection<BatchOrder>()
                        {
                            new BatchOrder()
                            {
                                Name = "order 1",
                                InstructionFiles = new System.Collections.Generic.List<BatchInstruction>()
                                {
                                    new BatchInstruction()
                                    {
                                        Path = @"c:\order 1\instruction",
                                        InstructionToken = Guid.NewGuid().ToString(),
                                        State = "pending",
                                        Files = new ObservableCollection<BatchFile>()
                                        {
                                            new BatchFile()
                                            {
                                                FileToken = Guid.NewGuid().ToString(),
                                                State = "ready for download"
                                            },
                                            new BatchFile()
                                            {
                                                FileToken = Guid.NewGuid().ToString(),
                                                State = "downloaded",
                                                Name = "file.pdf"
                                            },
                                            new BatchFile()
                                            {
                                                FileToken = Guid.NewGuid().ToString(),
                                                State = "downloaded",
                                                Name = "file with somewhat long name.pdf"
                                            }
                                        }
                                    }
                            },
                                OrderToken = Guid.NewGuid().ToString(),
                                State = "cleaned up"
                            }
                        }
                    }
                };
            }
        }

        /// <summary>
        /// InitializeComponent loads the XAML compiled for this control and must run before its
        /// elements exist.
        /// </summary>
        public BatchView()
        {
            InitializeComponent();
        }
    }
}
