// Stand-in for the registration status service and the app's version and message feeds, which
// can't be reached from here. It answers from the data files beside it, over HTTPS on 127.0.0.1
// with the localhost certificate, and the SOAP endpoint requires a client certificate.
RegistrationService.RegistrationServiceHost.Create(args).Run();
