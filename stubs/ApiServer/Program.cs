// Stand-in for the product-information web service; see ApiServer.cs.
Struct.PIM.Api.Stub.ApiServer.Start(args).WaitForShutdown();
